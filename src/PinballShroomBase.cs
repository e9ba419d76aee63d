/// <summary>
/// Pushes away whatever hits the shroom base with an explosion force centred on the base and plays
/// the base's audio; collisions with arena floor or wall cubes are ignored.
/// </summary>
[System.Serializable]
public class PinballShroomBase : UnityEngine.MonoBehaviour {
    public float explosionRadius;
    public float explosionPower;
    public PinballShroomBase() {
        explosionRadius = 5f;
        explosionPower = 10f;
    }
    public void Start() {
    }
    public void Update() {
    }
    public void OnCollisionEnter(UnityEngine.Collision collisionInst) {
        if (collisionInst.gameObject.tag == "ArenaFloorCube" || collisionInst.gameObject.tag == "ArenaWallCube") return;
        UnityEngine.Vector3 explosionPosition = transform.position;
        // With an upward modifier of zero, the push points straight out from the base position and
        // weakens out to explosionRadius.
        collisionInst.gameObject.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 0f);
        gameObject.audio.Play();
    }
}
