using UnityEngine;

[System.Serializable]
public class CameraFollowTwoPlayers : MonoBehaviour {
	
	public Transform player1Obj;
	public Transform player2Obj;
	
	public float desiredCameraX;
	public float cameraXIncrementToDesired;
	
	public float desiredCameraZ;
	public float cameraZIncrementToDesired;
	
	public CameraFollowTwoPlayers() {
		cameraXIncrementToDesired = 40;
		cameraZIncrementToDesired = 40;
	}
	
	public virtual void Start () {
	
	}
	
	public virtual void FixedUpdate () {
		var centerAverage = (player1Obj.position + player2Obj.position)/2;
		var distanceToPlayer1 = Vector3.Distance(centerAverage, player1Obj.position);
		var cameraFieldOfView = ((Camera) gameObject.GetComponent(typeof(Camera))).fieldOfView;
		var horisontalFov = cameraFieldOfView/ 2.0f;
		var angleRadians = Mathf.Deg2Rad * (90f-horisontalFov);
		// Height is half the separation times tan(fov/2), because cos/sin of (90 - fov/2) equals
		// that tangent. Identical positions give a distance of 0.
		var verticalOffset = (distanceToPlayer1) *(Mathf.Cos(angleRadians) / Mathf.Sin(angleRadians));
		
		var orgPos = new Vector3(centerAverage.x, centerAverage.y+verticalOffset+11, centerAverage.z);//set start position at the players' center x and z and offset y with how much we need to see all
		var dir = orgPos;
       	var axis  = new Vector3(1,0,0);
       	// Tilts the vertical offset 43 degrees about x, moving the camera back in z.
       	dir = Quaternion.AngleAxis(43, axis) * (orgPos-centerAverage); 
		 
		var pos = new Vector3(centerAverage.x, dir.y, dir.z + centerAverage.z);
        transform.position = pos;
        // fix rotation of the camera based on the players
        // find out where the players are in relation to the camera distance
        // offset rotation of the center average based on the distance diff
        var player1Distance = Vector3.Distance(pos, player1Obj.transform.position);
        var player2Distance = Vector3.Distance(pos, player2Obj.transform.position);
        var rotationOffset = new Vector3();
        var distDiff = player2Distance - player1Distance;
        // Divides by distanceToPlayer1, so players at the same position give NaN.
        rotationOffset = (player2Obj.transform.position - centerAverage) * (distDiff / distanceToPlayer1 / 10);
        
        var positionOffset = new Vector3(centerAverage.x - rotationOffset.x, centerAverage.y, centerAverage.z);
        // Shifts the look point toward the nearer player to balance the framing.
        transform.LookAt(centerAverage - rotationOffset, Vector3.up); 
	}
	
	public virtual float easeOutQuad (float t, float b, float c, float d) {
		t /= d;
		return -c * t*(t-2) + b;
	}
	
}
