/*
 * While the game runs, drops a decay object on a random arena floor cell at a level-dependent
 * interval. Update counts counterForSpawn down by frame time. On reaching zero it refills the
 * counter and tries random grid cells from CreateArena's layout. It spawns only where
 * CheckIfThereIsFloorBelow finds a floor cube.
 */
using UnityEngine;

[System.Serializable]
public class DecaySpawn : MonoBehaviour {
	
	public float timeUntilSpawn;
	public float counterForSpawn;
	
	public GameObject decayPrefab;
	public GameManagement gameManagement;
	
	public DecaySpawn() {
		timeUntilSpawn = 0.2f;
	}
	
	public virtual void Start () {
	
	}
	
	public static string GetLevelDescription (int currentLevel) {
		// Levels 3 and above share one description; levels 1, 0 and negative values fall to the
		// default.
		if (currentLevel >= 3) {
			return "Tooth Decay Over 9000";
		}
		switch (currentLevel) {
			case 2:
				return "Whisky Tooth Decay";
			default:
				return "Cheap Candy Tooth Decays";
		}
	}
	
	public virtual void Update () {
		if(!gameManagement.isGameRunning){		
			return;
		}
		int currentLevel = gameManagement.currentLevel;
		if( currentLevel >= 3 ){
			// The intervals are 1 second from level 3 up, 2 at level 2, and 4 below.
			timeUntilSpawn = 1;
		} else if( currentLevel == 2){
			timeUntilSpawn = 2;
		} else {
			timeUntilSpawn = 4;
		}
				
		
		if( counterForSpawn <= 0 ){
		
			counterForSpawn = timeUntilSpawn;
			
			CreateArena createArena = (CreateArena) FindObjectOfType(typeof(CreateArena));
			var numberOfColumns = CreateArena.floorWidth;
			var numberOfRows = CreateArena.floorHeight;
			
			var centerPosition = CreateArena.floorCenterPosition;
			var floorBoxSize = createArena.getFloorBoxSize();
			var spawnRotator = Quaternion.identity;
			
			var attempts = 50;
			var pointToV = new Vector3();
			var decaySpawnPositionFound = false;
			
			// With attempts counting 50 down to 0, there are up to 51 tries.
			while( attempts >= 0 && !decaySpawnPositionFound ){
				var randomColumn = Random.Range(0, numberOfColumns);
				var randomRow = Random.Range(0, numberOfRows);
				// Same cell math as createFloor, with a start height of 10 above the center.
				pointToV = centerPosition + new Vector3(((numberOfColumns*floorBoxSize/2) - (floorBoxSize/2) - randomColumn*floorBoxSize), 10, ((numberOfRows*floorBoxSize/2) - (floorBoxSize/2) - randomRow*floorBoxSize));
			
	        	decaySpawnPositionFound = CheckIfThereIsFloorBelow(pointToV);
				attempts--;
			}
			
			// On failure nothing spawns, and the next try waits for the next interval.
			if( decaySpawnPositionFound ){
				Instantiate(decayPrefab, pointToV, spawnRotator);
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
			 		
	    // The ray starts at height 15. It succeeds only if the first hit is tagged ArenaFloorCube,
	    // so fallen cells are skipped.
	    return (Physics.Raycast(upperPointOfPurpose, -down, out hit, distance) && hit.collider.gameObject.tag == "ArenaFloorCube");
	}
	
}
