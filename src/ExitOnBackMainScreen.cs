/*
 * Quits the application on the frame the Escape key is first pressed.
 */
using UnityEngine;

public class ExitOnBackMainScreen : MonoBehaviour {
	
				public void Start () {
				
				}
				
				public void Update () {
					if (Input.GetKeyDown(KeyCode.Escape)) {
						Debug.Log("Quit Game");
						Application.Quit();
					}
				}
				
}
