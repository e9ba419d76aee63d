using UnityEngine;

public class EditPlayerName : MonoBehaviour {
	
					public GUIStyle BigFontStyle;
					public string stringToEdit;
					public GUITexture buttonOk;
				public void OnGUI () {
					// The field takes at most 12 characters and sits about 37% of the way down the
					// screen.
					stringToEdit = GUI.TextField (new Rect (0, Screen.height/2.72f, Screen.width, 80), stringToEdit, 12, BigFontStyle);
					
					// The OK button is dimmed to 0.2 when the field is empty and shown at 0.7
					// otherwise.
					if (stringToEdit == string.Empty){
						float alpha = 0.2f;
						Color tempColor;
						tempColor = buttonOk.color; // First get current color
						tempColor.a = alpha; // Modify the alpha value
						buttonOk.color = tempColor; // Apply it back to the ok button
						
					}else{
						float alpha = 0.7f;
						Color tempColor;
						tempColor = buttonOk.color; // First get current color
						tempColor.a = alpha; // Modify the alpha value
						buttonOk.color = tempColor; // Apply it back to the ok button	
					}
					
				}

				public void Start () {
				
					HideAd.DoHideAd();
					// The field starts with the saved name so editing begins from the current
					// value.
					stringToEdit = Preferences.getPlayerName();
				}
				
				public void Update () {
					
					
				}
}
