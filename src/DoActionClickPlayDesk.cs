using UnityEngine;

/// <summary>
/// Saves the input selection and then opens the desk gameplay scene behind the loading overlay.
/// </summary>
public class DoActionClickPlayDesk : MonoBehaviour {
	
					public GUITexture guiLoadingText;
					public GUITexture guiLoadingBg;
					public InputSelection inputSelection;
					public bool isLoading = false;
	
				public void DoActionClick () {
					// A disabled component still receives SendMessage, so this check is what
					// blocks clicks while disabled.
					if(!enabled) return;
					
					Debug.Log("DoActionClick - Play");
					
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
					
					
					// Runs before LoadLevel so the chosen inputs reach the manager before the
					// scene changes.
					inputSelection.SendMessage("SubmitChangesToManager");
					Application.LoadLevel("main_gameplay_desk");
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
