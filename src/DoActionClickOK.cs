/*
 * Forwards a click to the in-game menu manager as OK.
 */
using UnityEngine;

public class DoActionClickOK : MonoBehaviour {
	
					public InGameMenuManager inGameMenuManager;
	
				public void DoActionClick () {
					inGameMenuManager.SendMessage("OK");
				}
}
