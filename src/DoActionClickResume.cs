/*
 * Forwards a click to the in-game menu manager as Resume.
 */
using UnityEngine;

public class DoActionClickResume : MonoBehaviour {
	
					public InGameMenuManager inGameMenuManager;
	
				public void DoActionClick () {
					inGameMenuManager.SendMessage("Resume");
				}
}
