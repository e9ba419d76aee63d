/// <summary>
/// Drops pinball shroom prefabs onto random arena floor tiles while the game runs. The interval is
/// 5 seconds at level 1 or below, 2 at level 2 and 1 from level 3. When the counter runs out,
/// Update picks random tiles from CreateArena's grid until a downward ray finds a floor cube. It
/// then spawns the prefab 10 units above the height of the floor centre.
/// </summary>
[System.Serializable]
public class PinballSpawn : UnityEngine.MonoBehaviour {
    public float timeUntilSpawn;
    public float counterForSpawn;
    public UnityEngine.GameObject decayPrefab;
    public GameManagement gameManagement;
    public PinballSpawn() => timeUntilSpawn = 0.2f;
    public void Start() {
    }
    public static string GetLevelDescription(int currentLevel) {
        // Levels 3 and up share one title; anything below 2 gets the last one.
        if (currentLevel >= 4) return "Oppa Pinball Wizard Style";
        if (currentLevel == 3) return "Oppa Pinball Wizard Style";
        if (currentLevel == 2) return "Pinball Shroom Infestation";
        return "Pinball Shrooms";
    }
    public void Update() {
        if (!gameManagement.isGameRunning) return;
        int currentLevel = gameManagement.currentLevel;
        if (currentLevel >= 3) timeUntilSpawn = 1; else if (currentLevel == 2) timeUntilSpawn = 2; else timeUntilSpawn = 5;
        // With the counter at zero, a spawn happens on the first running frame, and the counter
        // restarts before any tile is tried.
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
            // Up to 51 tries; if none finds floor, nothing spawns this round and the next try
            // waits a full interval.
            for (int attempts = 50; attempts >= 0 && !floorFound; attempts--) {
                int column = UnityEngine.Random.Range(0, floorWidth);
                int row = UnityEngine.Random.Range(0, floorHeight);
                // Maps a grid cell to the centre of its tile: with floorWidth 10 and boxSize 2,
                // column 0 lands at x offset +9 and column 9 at -9.
                spawnPosition = floorCenter + new UnityEngine.Vector3(floorWidth * boxSize / 2 - boxSize / 2 - column * boxSize, 10f, floorHeight * boxSize / 2 - boxSize / 2 - row * boxSize);
                floorFound = CheckIfThereIsFloorBelow(spawnPosition);
            }
            if (floorFound) {
                UnityEngine.Object.Instantiate(decayPrefab, spawnPosition, spawnRotation);
            }
        }
        counterForSpawn -= UnityEngine.Time.deltaTime;
    }
    public bool CheckIfThereIsFloorBelow(UnityEngine.Vector3 pointToCheck) {
        float rayLength = 50f;
        // The ray points along this object's down axis, so it is vertical only while the spawner
        // is unrotated.
        UnityEngine.Vector3 up = transform.TransformDirection(UnityEngine.Vector3.up);
        UnityEngine.RaycastHit hit;
        // The ray starts at height 15 whatever the point's height and reaches 50 units down; the
        // first thing it hits must be a floor cube.
        UnityEngine.Vector3 rayOrigin = new UnityEngine.Vector3(pointToCheck.x, 15f, pointToCheck.z);
        UnityEngine.Debug.DrawRay(rayOrigin, -up * rayLength, UnityEngine.Color.green);
        return UnityEngine.Physics.Raycast(rayOrigin, -up, out hit, rayLength) && hit.collider.gameObject.tag == "ArenaFloorCube";
    }
}
