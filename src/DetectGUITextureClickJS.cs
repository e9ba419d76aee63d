/*
 * Each frame, tests touches that just began and left mouse presses against this object's GUI
 * texture, and sends DoActionClick to the object on a hit.
 */
using UnityEngine;

public class DetectGUITextureClickJS : MonoBehaviour {
				
				public void Start () {
				
				}
				
				public void Update () {
					GUITexture guiElement = (GUITexture) gameObject.GetComponent(typeof(GUITexture));
					
					// A disabled texture ignores all input.
					if (!guiElement.enabled) {
						return;
					}
					
					foreach (Touch touch in Input.touches) {
						bool tapped = guiElement.HitTest(touch.position);
						
						// Only the began phase counts, so a held finger fires once.
						if (touch.phase == TouchPhase.Began) {
							// Is this finger touching the GUI Texture
							
							if (tapped) {
								gameObject.SendMessage("DoActionClick");
							}
						}
					}
					
					// allow mouse for debugging
					if (Input.GetMouseButtonDown(0)) {
						Vector3 mouseCoord = Input.mousePosition;
						
						if (guiElement.HitTest(mouseCoord)) {
							gameObject.SendMessage("DoActionClick");
						} 
					}
				}
}
