/*
 * Keeps the camera aimed at a followed object and eases the camera's x and z toward targets
 * derived from that object's position each physics step. The look-at point is clamped to the arena
 * area. Near the arena's left or right edge, the x target is compressed so the camera moves less
 * than the player. The z target is an offset behind the player, held within a fixed band around
 * the floor center.
 */
using UnityEngine;

[System.Serializable]
public class CameraFollow : MonoBehaviour {
	
	public Transform objectToFollow;
	
	public float desiredCameraX;
	public float cameraXIncrementToDesired;
	
	public float desiredCameraZ;
	public float cameraZIncrementToDesired;
	
	public CameraFollow() {
		cameraXIncrementToDesired = 40;
		cameraZIncrementToDesired = 40;
	}
	
	public virtual void Start () {
	
	}
	
	public virtual void FixedUpdate () {

		Vector3 newLookAt = objectToFollow.transform.position;
		newLookAt.z = Mathf.Clamp(newLookAt.z, -9.5f, 9.5f);
		newLookAt.x = Mathf.Clamp(newLookAt.x, -10.5f, 10.5f);
		transform.LookAt(newLookAt, Vector3.up);
		
		CreateArena createArena = (CreateArena) FindObjectOfType(typeof(CreateArena));
		var touchDistance = 4;
		// floorWidth/2 is integer division, 14/2 = 7. With box size 1 and center x 0,
		// offsetExtreme is 7 and offsetLeft is 3.
		var offsetExtreme = CreateArena.floorCenterPosition.x + (CreateArena.floorWidth/2)*createArena.getFloorBoxSize();
		var offsetLeft = offsetExtreme - touchDistance;
		var offsetRightExtreme = CreateArena.floorCenterPosition.x - (CreateArena.floorWidth/2)*createArena.getFloorBoxSize();
		var offsetRight = offsetRightExtreme + touchDistance;
		
		if( objectToFollow.position.x >= offsetLeft ){
			// xDistance is the fraction of the 4-unit band crossed. For example, at x = 5: (5-3)/4
			// = 0.5, squared gives 0.25, so the target is 3 + 2*0.25 = 3.5.
			var xDistance = Mathf.Abs(objectToFollow.position.x - offsetLeft)/Mathf.Abs(offsetExtreme - offsetLeft);
			var firstEased = xDistance*xDistance;
			// touchDistance/2 is integer 2. At the extreme, firstEased = 1 and the camera targets
			// offsetLeft + 2, so it moves less than the player.
			var secondEased = offsetLeft + (touchDistance/2*firstEased);
			desiredCameraX = secondEased;
		} else if (objectToFollow.position.x <= offsetRight){
			var xDistance = Mathf.Abs(objectToFollow.position.x - offsetRight)/Mathf.Abs(offsetRightExtreme - offsetRight);
			var firstEased = xDistance*xDistance;
			var secondEased = offsetRight - (touchDistance/2*firstEased);
			desiredCameraX = secondEased;			
		} else {
			desiredCameraX = objectToFollow.position.x;
		}		
		var currentCameraX = transform.position.x;
		// The camera moves 1/40 of the remaining gap each fixed step, so it approaches the target
		// gradually and never overshoots.
		var increment = transform.position.x + (desiredCameraX-currentCameraX)/cameraXIncrementToDesired;
		
		var pos0 = transform.position;
        pos0.x =  increment;
        transform.position = pos0;


		var centerZ = CreateArena.floorCenterPosition.z;
		desiredCameraZ = objectToFollow.position.z + 9 + centerZ;
		// The camera z target is the player z plus 9, kept between 9 and 17 past the floor center
		// z.
		desiredCameraZ = Mathf.Clamp(desiredCameraZ, 9 + centerZ, 17 + centerZ);
		var currentCameraZ = transform.position.z;
		var incrementZ = transform.position.z + (desiredCameraZ-currentCameraZ)/cameraZIncrementToDesired;
		var camZ0 = transform.position;
        camZ0.z =  incrementZ;
        transform.position = camZ0;


	}
	
	/// <summary>
	/// Quadratic ease-out: returns b at t = 0 and b + c at t = d, slowing as t nears d.
	/// </summary>
	public virtual float easeOutQuad (float t, float b, float c, float d) {
		t /= d;
		return -c * t*(t-2) + b;
	}
	
}
