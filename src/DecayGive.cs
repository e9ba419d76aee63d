/*
 * Runs on a decaying object each frame. First it removes the object if it has fallen out of the
 * scene. Then it sends ReceiveDecay to any floor cube directly below. Last, it shrinks the object
 * while a floor or wall cube lies close beside it. The object is destroyed once it is small
 * enough.
 */
using UnityEngine;

[System.Serializable]
public class DecayGive : MonoBehaviour {

	public bool destroying;

	public DecayGive() {
	}
	
	public virtual void Update () {
		DetectIfDroppedOutOfScenery();
		DoDecay();
		DetectIfFallen();
	}
	
	public virtual void DoDecay () {
	
		// The ray reaches 2.2 units down, so only a floor cube close underneath receives decay,
		// once per frame while it stays there.
		float distance = 2.2f;
        Vector3 down = transform.TransformDirection(Vector3.up);
        var hit = new RaycastHit();
        Debug.DrawRay(transform.position, -down * distance, Color.green);
    	
        if (Physics.Raycast(transform.position, -down, out hit, distance)){
		 	if( hit.collider.gameObject.tag == "ArenaFloorCube" ){
				// ReceiveDecay runs on every component of the floor cube that defines it;
				// DecayReceive uses it to advance decay.
				hit.collider.gameObject.SendMessage("ReceiveDecay");
			}
        }
	}
	
	public virtual void DetectIfFallen () {
		float distance = 2.2f;
		var right = transform.TransformDirection(Vector3.right);
		var left = -right;
		var front = transform.TransformDirection(Vector3.forward);
		var back = -front;
        var hit = new RaycastHit();
        Debug.DrawRay(transform.position, right * distance, Color.green);
        Debug.DrawRay(transform.position, left * distance, Color.green);
        Debug.DrawRay(transform.position, front * distance, Color.green);
        Debug.DrawRay(transform.position, back * distance, Color.green);

        // The casts short-circuit, so hit holds the first direction that struck anything. The tag
        // test applies only to that collider, not to the other directions.
        if ((Physics.Raycast(transform.position, right, out hit, distance) || 
        	Physics.Raycast(transform.position, left, out hit, distance) ||
			Physics.Raycast(transform.position, front, out hit, distance) ||
			Physics.Raycast(transform.position, back, out hit, distance)) && 
			(hit.collider.gameObject.tag == "ArenaFloorCube" || hit.collider.gameObject.tag == "ArenaWallCube")){
			
		 		// Decrease the local scale by a certain amount and when it gets small enough, destroy the object
		 		
		 		var scale = transform.localScale;
		 		// The object shrinks 0.1 per second in x and z. From scale 1 it falls below 0.15
		 		// after about 8.5 seconds of contact.
		 		scale.x = scale.x - (0.1f * Time.deltaTime);
		 		scale.z = scale.z - (0.1f * Time.deltaTime);
		 		transform.localScale = scale;
		 		if( transform.localScale.x < 0.15f ){
			 		Object.Destroy(gameObject);
		 		}
		 		
		 		
        }
        
	}
	
	public virtual void OnCollisionStay (Collision collision) {
	}
	
	public virtual void DetectIfDroppedOutOfScenery () {
		// The destroying flag keeps Destroy from being scheduled again on later frames during the
		// half-second delay.
		if ( transform.position.y < -10 && !destroying){
		   	destroying = true;
			Object.Destroy(gameObject, 0.5f);
		}
		
	}
	
}
