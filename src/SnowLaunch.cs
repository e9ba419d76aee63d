/// <summary>
/// Throws a snow object at one of two players at random intervals of 1.0 to 2.9 seconds. When
/// Update finds the timer below zero, Launch restarts the timer and spawns the snow object along
/// with a shadow that follows it. It picks the target through PlayerCalamityTargetIncrease and
/// pushes the snow toward a point 7 units above that player.
/// </summary>
[System.Serializable]
public class SnowLaunch : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject snowObjPrefab;
    public UnityEngine.GameObject bombShadowPrefab;
    public UnityEngine.GameObject player1Object;
    public UnityEngine.GameObject player2Object;
    public float timeUntilNextLaunch;
    public bool isLaunching;
    public GameManagement gameManagement;
    public void Start() => ResetTimer();
    public void Update() {
        if (!isLaunching && timeUntilNextLaunch < 0) {
            isLaunching = true;
            Launch();
            isLaunching = false;
        } else timeUntilNextLaunch -= UnityEngine.Time.deltaTime;
    }
    public void Launch() {
        ResetTimer();
        UnityEngine.Vector3 launchPosition = transform.position;
        UnityEngine.Quaternion launchRotation = UnityEngine.Quaternion.identity;
        UnityEngine.GameObject snowObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(snowObjPrefab, launchPosition, launchRotation);
        UnityEngine.GameObject shadowObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(bombShadowPrefab, launchPosition, launchRotation);
        ((shadowfollow)shadowObject.GetComponent(typeof(shadowfollow))).gameObjectToFollow = snowObject;
        shadowObject.transform.Rotate(UnityEngine.Vector3.right * 90f, UnityEngine.Space.World);
        UnityEngine.Vector3 target;
        // A result of 1 targets player 1; any other result targets player 2.
        if (((GameManagement)gameManagement.GetComponent(typeof(GameManagement))).PlayerCalamityTargetIncrease() == 1) target = player1Object.transform.position; else target = player2Object.transform.position;
        target.y = target.y + 7;
        UnityEngine.Vector3 direction = target - transform.position;
        // The direction is not normalised, so a farther target gets a proportionally stronger
        // push.
        snowObject.rigidbody.AddForce(direction * 40f);
    }
    /// <summary>
    /// The integer Range excludes 30, so the delay is 1.0 to 2.9 seconds in 0.1 steps.
    /// </summary>
    public void ResetTimer() => timeUntilNextLaunch = UnityEngine.Random.Range(10, 30) / 10f;
}
