/*
 * While the game runs, drops a bomb on a random arena floor cell at a level-dependent interval and
 * attaches a shadow object that follows it. Update counts counterForSpawn down by frame time and
 * resets it on reaching zero. On a reset it tries random grid cells built from CreateArena's
 * static layout and the scene instance's box size. A bomb spawns only if CheckIfThereIsFloorBelow
 * finds a floor cube under the chosen cell.
 */
using UnityEngine;

[System.Serializable]
public class BombSpawn : MonoBehaviour {
	
	public float timeUntilSpawn;
	public float counterForSpawn;
	
	public GameObject bombPrefab;
	public GameObject bombShadowPrefab;
	public GameManagement gameManagement;
	
	public BombSpawn() {
		timeUntilSpawn = 0.2f;
	}
	
	public virtual void Start () {
	
	}
	
	public static string GetLevelDescription (int currentLevel) {
		if (currentLevel >= 4) {
			return "Apocalypse. Again.";
		}
		switch (currentLevel) {
			case 3:
				return "Apocalypse Now";
			case 2:
				return "Hindenburg Shower";
			default:
				return "Festive Explosive Bombs";
		}
	}
	
	public virtual void Update () {
		if(!gameManagement.isGameRunning){		
			return;
		}
		int currentLevel = gameManagement.currentLevel;
		if( currentLevel >= 3 ){
			// The intervals are fixed: 1 second from level 3 up, 3 at level 2, and 6 below that.
			timeUntilSpawn = 1;
		} else if( currentLevel == 2){
			timeUntilSpawn = 3;
		} else {
			timeUntilSpawn = 6;
		}
				
		
		if( counterForSpawn <= 0 ){
		
			// The counter is refilled before the search, so a failed search still waits a full
			// interval.
			counterForSpawn = timeUntilSpawn;
			
			CreateArena createArena = (CreateArena) FindObjectOfType(typeof(CreateArena));
			var numberOfColumns = CreateArena.floorWidth;
			var numberOfRows = CreateArena.floorHeight;
			
			var centerPosition = CreateArena.floorCenterPosition;
			var floorBoxSize = createArena.getFloorBoxSize();
			var spawnRotator = Quaternion.identity;
			
			var attempts = 50;
			var pointToV = new Vector3();
			var bombSpawnPositionFound = false;
			
			while( attempts >= 0 && !bombSpawnPositionFound ){
				var randomColumn = Random.Range(0, numberOfColumns);
				var randomRow = Random.Range(0, numberOfRows);
				// Uses the same cell math as createFloor, with bombs starting 12 units above the
				// center.
				pointToV = centerPosition + new Vector3(((numberOfColumns*floorBoxSize/2) - (floorBoxSize/2) - randomColumn*floorBoxSize), 12, ((numberOfRows*floorBoxSize/2) - (floorBoxSize/2) - randomRow*floorBoxSize));
			
	        	bombSpawnPositionFound = CheckIfThereIsFloorBelow(pointToV);
				attempts--;
			}
			
			// If none of the 51 tries finds a floor cube, this round is skipped.
			if( bombSpawnPositionFound ){
				var bombObject = (GameObject) Instantiate(bombPrefab, pointToV, spawnRotator);
				
				var bombShadow = (GameObject) Instantiate(bombShadowPrefab, pointToV, spawnRotator);
				((shadowfollow) bombShadow.GetComponent(typeof(shadowfollow))).gameObjectToFollow = bombObject;
				// A 90 degree turn about x lays the shadow flat under the bomb.
				bombShadow.transform.Rotate(Vector3.right*90);
			}
			
		}
		counterForSpawn -= Time.deltaTime;
	}
	
	public virtual bool CheckIfThereIsFloorBelow (Vector3 pointToCheck) {

	    float distance = 50;
        Vector3 down = transform.TransformDirection(Vector3.up);
        var hit = new RaycastHit();
        Vector3 upperPointOfPurpose = new Vector3(pointToCheck.x, 15, pointToCheck.z);
        Debug.DrawRay(upperPointOfPurpose, -down * distance, Color.green);
	 	
        // The ray starts at height 15 whatever the candidate's y. Only a hit on a collider tagged
        // ArenaFloorCube counts.
        return (Physics.Raycast(upperPointOfPurpose, -down, out hit, distance) && hit.collider.gameObject.tag == "ArenaFloorCube");
	}
	
}
