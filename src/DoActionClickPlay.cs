using UnityEngine;

/// <summary>
/// Shows the loading overlay and opens the main gameplay scene.
/// </summary>
public class DoActionClickPlay : MonoBehaviour {
	
					public GUITexture guiLoadingText;
					public GUITexture guiLoadingBg;
					public bool isLoading = false;
	
				/// <summary>
				/// The text shows at full alpha and the background starts at 0.3 before Update
				/// fades it in.
				/// </summary>
				public void DoActionClick () {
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
					
					// The scene loads right after the overlay is set, so the fade runs only while
					// loading is still in progress.
					Application.LoadLevel("main_gameplay");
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
