/*
 * Sets this object's GUI text material to a light grey at start.
 */
using UnityEngine;

public class ChangeTitleColor : MonoBehaviour {
				
				public void Start () {
					guiText.material.color = new Color(0.84f,0.84f,.84f);
				}				
				
				public void Update () {
					
				}
			
}
