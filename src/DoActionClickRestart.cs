/*
 * Forwards a click to the in-game menu manager as ShowRestartYesNo.
 */
using UnityEngine;

public class DoActionClickRestart : MonoBehaviour {
	
					public InGameMenuManager inGameMenuManager;
	
				public void DoActionClick () {
					inGameMenuManager.SendMessage("ShowRestartYesNo");
				}
}
