using UnityEngine;

/// <summary>
/// Saves the edited player name and returns to the desk main menu.
/// </summary>
public class DoActionClickOkPlayerName : MonoBehaviour {
	
					public GUITexture guiLoadingText;
					public GUITexture guiLoadingBg;
					public bool isLoading = false;
					public EditPlayerName editNameField;
	
				public void DoActionClick () {
					Debug.Log("DoActionClick - OkPlayerName");
					
					// The old name is read before saving so a change can be detected.
					string prevPlayerName = Preferences.getPlayerName();
					// Strips tabs and line breaks. A name made only of those becomes empty and is
					// rejected.
					string playerName = ((EditPlayerName)editNameField.GetComponent(typeof(EditPlayerName))).stringToEdit.Replace("\t", string.Empty).Replace("\n", string.Empty).Replace("\r", string.Empty);
					
					// An empty name leaves the screen as it is, with no overlay and no save.
					if (playerName == string.Empty){
						return;
					}else{
						isLoading = true;
						float alpha;
						alpha = 1.0f;
						Color tempColor;
						tempColor = guiLoadingText.color; // First get current color
						tempColor.a = alpha; // Modify the alpha value
						guiLoadingText.color = tempColor; // Apply it back to loading text
						
						alpha = 0.3f;
						tempColor = guiLoadingBg.color; // First get current color
						tempColor.a = alpha; // Modify the alpha value
						guiLoadingBg.color = tempColor; // Apply it back to loading screen
						
						Preferences.setPlayerName(playerName);
						
						// When the name changes, a positive highscore is stored again. Zero or
						// negative scores are not.
						if (playerName != prevPlayerName){
							float currentHighscore = Preferences.getCurrentHighscore();
							if (currentHighscore > 0){
								Preferences.setCurrentHighscore(currentHighscore);
							}
						}
						
						Application.LoadLevel("main_menu_desk");
					}
					
				}
	
				/// <summary>
				/// Hides both overlays when the scene starts so they show only after a click.
				/// </summary>
				public void Start () {
					int alpha;
					
					alpha = 0;
					Color tempColor;
					tempColor = guiLoadingText.color; // First get current color
					tempColor.a = alpha; // Modify the alpha value
					guiLoadingText.color = tempColor; // Apply it back to loadingscreen
					
					alpha = 0;
					tempColor = guiLoadingBg.color; // First get current color
					tempColor.a = alpha; // Modify the alpha value
					guiLoadingBg.color = tempColor; // Apply it back to loadingscreen
				}
	
				public void Update () {
					if (isLoading) {
						float alpha;
						
						// At 0.8 per second the background goes from 0.3 to 0.7 in about half a
						// second, then stops.
						if (guiLoadingBg.color.a < 0.7f) {
							alpha = guiLoadingBg.color.a + (Time.deltaTime * 0.8f); 
							Color tempColor;
							tempColor = guiLoadingBg.color; // First get current color
							tempColor.a = alpha; // Modify the alpha value
							guiLoadingBg.color = tempColor; // Apply it back to loadingscreen
						}
					}
				}
}
