/*
 * Forwards a click to the in-game menu manager as ShowExitYesNo.
 */
using UnityEngine;

public class DoActionClickExit : MonoBehaviour {
	
					public InGameMenuManager inGameMenuManager;
	
				public void DoActionClick () {
					inGameMenuManager.SendMessage("ShowExitYesNo");
				}
				
}
