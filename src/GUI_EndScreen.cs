/*
 * Watches the player object and, the first time it falls below y = -10, asks inGameMenuManager to
 * show the end screen. gameEnded stops the message from being sent again on later frames.
 */
using UnityEngine;

[System.Serializable]
public class GUI_EndScreen : MonoBehaviour {
	
	public GameObject playerObject;
	public InGameMenuManager inGameMenuManager;
	
	public bool gameEnded;

	public GUI_EndScreen() {
	}
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
		if ( playerObject.transform.position.y < -10 && !gameEnded){
		   	gameEnded = true;
		   	// SendMessage reaches any component on that object that defines ShowEndGame.
		   	inGameMenuManager.SendMessage("ShowEndGame");
		}
	}
	
	public virtual void OnGUI () {
	
	}
	
}
