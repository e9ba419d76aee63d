/// <summary>
/// Spawns stalker prefabs on random arena floor tiles while the game runs: every 14 seconds at
/// level 1 or below, every 9 at level 2 and every 5 from level 3. Each spawn picks random grid
/// tiles until a downward raycast hits a floor cube. It then gives the stalker's Stalking component
/// a target ball and spawns a shadow prefab that follows the stalker.
/// </summary>
[System.Serializable]
public class StalkerSpawn : UnityEngine.MonoBehaviour {
    public float timeUntilSpawn;
    public float counterForSpawn;
    public UnityEngine.GameObject decayPrefab;
    public UnityEngine.GameObject bombShadowPrefab;
    public UnityEngine.GameObject player1Object;
    public UnityEngine.GameObject player2Object;
    public GameManagement gameManagement;
    public StalkerSpawn() => timeUntilSpawn = 0.2f;
    public void Start() {
    }
    public static string GetLevelDescription(int currentLevel) {
        // Levels 3 and up share one title; anything below 2 gets the last one.
        if (currentLevel >= 4) return "Overly Attached Stalkers";
        if (currentLevel == 3) return "Overly Attached Stalkers";
        if (currentLevel == 2) return "Annoying Oranges";
        return "Creepy Strange Stalker";
    }
    public void Update() {
        if (!gameManagement.isGameRunning) return;
        int currentLevel = gameManagement.currentLevel;
        if (currentLevel >= 3) timeUntilSpawn = 5; else if (currentLevel == 2) timeUntilSpawn = 9; else timeUntilSpawn = 14;
        // With the counter at zero, the first stalker appears on the first running frame; the
        // counter restarts even if no floor is found.
        if (counterForSpawn <= 0) {
            counterForSpawn = timeUntilSpawn;
            CreateArena arena = (CreateArena)UnityEngine.Object.FindObjectOfType(typeof(CreateArena));
            int floorWidth = CreateArena.floorWidth;
            int floorHeight = CreateArena.floorHeight;
            UnityEngine.Vector3 floorCenter = CreateArena.floorCenterPosition;
            float boxSize = arena.getFloorBoxSize();
            UnityEngine.Quaternion spawnRotation = UnityEngine.Quaternion.identity;
            UnityEngine.Vector3 spawnPosition = default(UnityEngine.Vector3);
            bool floorFound = false;
            // Up to 51 random tiles are tried; if all miss the floor, this round spawns nothing.
            for (int attempts = 50; attempts >= 0 && !floorFound; attempts--) {
                int column = UnityEngine.Random.Range(0, floorWidth);
                int row = UnityEngine.Random.Range(0, floorHeight);
                // Maps a grid cell to the centre of its tile: with floorHeight 8 and boxSize 3,
                // row 0 lands at z offset +10.5 and row 7 at -10.5.
                spawnPosition = floorCenter + new UnityEngine.Vector3(floorWidth * boxSize / 2 - boxSize / 2 - column * boxSize, 10f, floorHeight * boxSize / 2 - boxSize / 2 - row * boxSize);
                floorFound = CheckIfThereIsFloorBelow(spawnPosition);
            }
            if (floorFound) {
                UnityEngine.GameObject stalker = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(decayPrefab, spawnPosition, spawnRotation);
                // The prefab must carry a Stalking component for the target assignment below.
                Stalking stalking = (Stalking)stalker.GetComponent(typeof(Stalking));
                // A result of 1 sets player 1 as the target, and anything else sets player 2; the
                // call is made once per spawned stalker.
                if (((GameManagement)gameManagement.GetComponent(typeof(GameManagement))).PlayerCalamityTargetIncrease() == 1) stalking.playerBall = player1Object; else stalking.playerBall = player2Object;
                UnityEngine.GameObject shadowObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bombShadowPrefab, spawnPosition, spawnRotation);
                ((shadowfollow)shadowObject.GetComponent(typeof(shadowfollow))).gameObjectToFollow = stalker;
                shadowObject.transform.Rotate(UnityEngine.Vector3.right * 90f, UnityEngine.Space.World);
            }
        }
        counterForSpawn -= UnityEngine.Time.deltaTime;
    }
    public bool CheckIfThereIsFloorBelow(UnityEngine.Vector3 pointToCheck) {
        float rayLength = 50f;
        // The ray runs along this object's down axis, from height 15, for 50 units, and counts
        // only if the first hit is a floor cube.
        UnityEngine.Vector3 up = transform.TransformDirection(UnityEngine.Vector3.up);
        UnityEngine.RaycastHit hit;
        UnityEngine.Vector3 rayOrigin = new UnityEngine.Vector3(pointToCheck.x, 15f, pointToCheck.z);
        UnityEngine.Debug.DrawRay(rayOrigin, -up * rayLength, UnityEngine.Color.green);
        return UnityEngine.Physics.Raycast(rayOrigin, -up, out hit, rayLength) && hit.collider.gameObject.tag == "ArenaFloorCube";
    }
}
