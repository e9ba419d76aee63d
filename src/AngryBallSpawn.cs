/*
 * While the game runs, periodically drops a stalking ball onto a random arena floor cell and pairs
 * it with a shadow object that follows it. Each frame Update re-rolls the spawn interval from the
 * level in gameManagement and counts counterForSpawn down by frame time. When the counter reaches
 * zero, Update tries random grid cells until CheckIfThereIsFloorBelow confirms a floor cube under
 * one. Cell positions come from CreateArena's static size and center plus the scene CreateArena
 * instance's box size, so an arena object must exist before anything spawns.
 */
using UnityEngine;

[System.Serializable]
public class AngryBallSpawn : MonoBehaviour {
	
	public float timeUntilSpawn;
	public float counterForSpawn;
	
	public GameObject decayPrefab;
	public GameObject bombShadowPrefab;
	public GameObject player1Object;
	public GameObject player2Object;
	public GameManagement gameManagement;
	
	public AngryBallSpawn() {
		timeUntilSpawn = 0.2f;
	}
	
	public virtual void Start () {
	
	}
	
	public static string GetLevelDescription (int currentLevel) {
		if (currentLevel >= 4) {
			return "Creepers";
		}
		switch (currentLevel) {
			case 3:
				return "Angry Bieber Fans";
			case 2:
				return "Angry Creditors";
			default:
				return "Angry Girlfriends";
		}
	}
	
	public virtual void Update () {
		if(!gameManagement.isGameRunning){		
			return;
		}
		int currentLevel = gameManagement.currentLevel;
		if( currentLevel >= 3 ){
			// Integer Random.Range excludes its upper bound, so 10..19 divided by 10 gives 1.0 to
			// 1.9 seconds; level 2 gives 3.0 to 3.9 and lower levels 6.0 to 6.9. The roll happens
			// every frame but is only read when the counter resets.
			timeUntilSpawn = Random.Range(10, 20)/10f;
		} else if( currentLevel == 2){
			timeUntilSpawn = Random.Range(30, 40)/10f;
		} else {
			timeUntilSpawn = Random.Range(60, 70)/10f;
		}
				
		
		if( counterForSpawn <= 0 ){
		
			// counterForSpawn starts at 0, so the first ball spawns on the first running frame.
			counterForSpawn = timeUntilSpawn;
			
			CreateArena createArena = (CreateArena) FindObjectOfType(typeof(CreateArena));
			var numberOfColumns = CreateArena.floorWidth;
			var numberOfRows = CreateArena.floorHeight;
			
			var centerPosition = CreateArena.floorCenterPosition;
			var floorBoxSize = createArena.getFloorBoxSize();
			var spawnRotator = Quaternion.identity;
			
			var attempts = 50;
			var pointToV = new Vector3();
			var spawnPositionFound = false;
			
			while( attempts >= 0 && !spawnPositionFound ){
				var randomColumn = Random.Range(0, numberOfColumns);
				var randomRow = Random.Range(0, numberOfRows);
				// Matches CreateArena.createFloor's layout. With 14 columns and box size 1, column
				// 0 is at x = 6.5 and column 13 at x = -6.5, relative to the center. The ball
				// starts 10 units above the center.
				pointToV = centerPosition + new Vector3(((numberOfColumns*floorBoxSize/2) - (floorBoxSize/2) - randomColumn*floorBoxSize), 10, ((numberOfRows*floorBoxSize/2) - (floorBoxSize/2) - randomRow*floorBoxSize));
			
	        	spawnPositionFound = CheckIfThereIsFloorBelow(pointToV);
				attempts--;
			}
			
			// The loop runs while attempts is 50 down to 0, giving 51 tries. If all of them miss,
			// nothing spawns and the counter still waits a full interval.
			if( spawnPositionFound ){
				var angryBall = (GameObject) Instantiate(decayPrefab, pointToV, spawnRotator);
				// The ball chases player1Object when PlayerCalamityTargetIncrease returns 1, and
				// player2Object for any other value.
				if( ((GameManagement) gameManagement.GetComponent(typeof(GameManagement))).PlayerCalamityTargetIncrease() == 1 ){
					((Stalking) angryBall.GetComponent(typeof(Stalking))).playerBall = player1Object;
				} else {
					((Stalking) angryBall.GetComponent(typeof(Stalking))).playerBall = player2Object;
				}
				var bombShadow = (GameObject) Instantiate(bombShadowPrefab, pointToV, spawnRotator);
				((shadowfollow) bombShadow.GetComponent(typeof(shadowfollow))).gameObjectToFollow = angryBall;
				bombShadow.transform.Rotate(Vector3.right*90);
			}
			
		}
		counterForSpawn -= Time.deltaTime;
		
	}
	
	public virtual bool CheckIfThereIsFloorBelow (Vector3 pointToCheck) {

	    float distance = 50;
	    // The ray is cast along the negative of this object's up, which is world down only while
	    // the spawner is unrotated.
	    Vector3 down = transform.TransformDirection(Vector3.up);
	    var hit = new RaycastHit();
	    // The ray always starts at height 15 and reaches 50 units. The test passes only if the
	    // first collider hit is tagged ArenaFloorCube, so a cell whose cube has fallen away fails.
	    Vector3 upperPointOfPurpose = new Vector3(pointToCheck.x, 15, pointToCheck.z);
	            Debug.DrawRay(upperPointOfPurpose, -down * distance, Color.green);
			 		
	    return (Physics.Raycast(upperPointOfPurpose, -down, out hit, distance) && hit.collider.gameObject.tag == "ArenaFloorCube");
	}
	
}
