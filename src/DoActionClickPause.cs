/*
 * Forwards a click to the in-game menu manager as ShowPause.
 */
using UnityEngine;

public class DoActionClickPause : MonoBehaviour {
	
					public InGameMenuManager inGameMenuManager;
	
				public void DoActionClick () {
					inGameMenuManager.SendMessage("ShowPause");
				}
}
