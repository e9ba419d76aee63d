/*
 * Removes its object half a second after it drops below y = -10, scheduling the destroy only once.
 */
using UnityEngine;

[System.Serializable]
public class DestroyOnFall : MonoBehaviour {

	public bool destroying;
	
	public DestroyOnFall() {
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		DetectIfDroppedOutOfScenery();
	}
	
	
	public virtual void DetectIfDroppedOutOfScenery () {
		if ( transform.position.y < -10 && !destroying){
		   	destroying = true;
			Object.Destroy(gameObject, 0.5f);
		}
		
	}
	
}
