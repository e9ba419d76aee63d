/// <summary>
/// Rolls its rigidbody toward playerBall by adding torque every frame, and removes itself half a
/// second after falling below a height of -10.
/// </summary>
[System.Serializable]
public class Stalking : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject playerBall;
    public bool destroying;
    public void Start() {
    }
    public void Update() {
        // Without a target, neither the rolling nor the fall check runs.
        if (!playerBall) return;
        DetectIfDroppedOutOfScenery();
        UnityEngine.Vector3 toPlayer = playerBall.transform.position - gameObject.transform.position;
        // The torque axis is up crossed with the direction to the player, which rolls a ball on
        // the floor toward the player. The direction is not normalised, so the torque grows with
        // distance.
        UnityEngine.Vector3 torqueAxis = UnityEngine.Vector3.Cross(toPlayer, UnityEngine.Vector3.up);
        // The integer Range gives a random strength from 7.0 to 8.9 each frame.
        float torqueStrength = UnityEngine.Random.Range(70, 90) / 10f;
        gameObject.rigidbody.AddTorque(-torqueAxis * torqueStrength);
    }
    public void DetectIfDroppedOutOfScenery() {
        // The flag makes sure the delayed Destroy is scheduled only once.
        if (transform.position.y < -10 && !destroying) {
            destroying = true;
            UnityEngine.Object.Destroy(gameObject, 0.5f);
        }
    }
}
