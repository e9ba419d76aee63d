/*
 * Forwards a click to the in-game menu manager as Cancel.
 */
using UnityEngine;

public class DoActionClickCancel : MonoBehaviour {
	
					public InGameMenuManager inGameMenuManager;
	
				public void DoActionClick () {
					inGameMenuManager.SendMessage("Cancel");
				}
}
