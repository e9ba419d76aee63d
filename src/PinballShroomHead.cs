/// <summary>
/// Makes a shroom wither once its head touches an arena floor or wall cube. From then on each frame
/// darkens the head and base from white toward black and thins both in x and z. Both objects are
/// destroyed when either one's x scale drops below 0.15.
/// </summary>
[System.Serializable]
public class PinballShroomHead : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject shroomBaseObject;
    public bool dying;
    public float dyingColorLerp;
    public void Start() {
    }
    public void Update() {
        if (dying) {
            if (dyingColorLerp < 1f) {
                // Darkening at 0.05 per second would take 20 seconds to reach black, but thinning
                // at 0.12 per second takes a scale of 1 below 0.15 in about 7 seconds, when the
                // colour is only about a third of the way to black.
                dyingColorLerp += 0.05f * UnityEngine.Time.deltaTime;
                shroomBaseObject.renderer.material.color = UnityEngine.Color.Lerp(UnityEngine.Color.white, UnityEngine.Color.black, dyingColorLerp);
                gameObject.renderer.material.color = UnityEngine.Color.Lerp(UnityEngine.Color.white, UnityEngine.Color.black, dyingColorLerp);
            }
            UnityEngine.Vector3 baseScale = shroomBaseObject.transform.localScale;
            baseScale.x -= 0.12f * UnityEngine.Time.deltaTime;
            baseScale.z -= 0.12f * UnityEngine.Time.deltaTime;
            shroomBaseObject.transform.localScale = baseScale;

            UnityEngine.Vector3 headScale = transform.localScale;
            headScale.x -= 0.12f * UnityEngine.Time.deltaTime;
            headScale.z -= 0.12f * UnityEngine.Time.deltaTime;
            transform.localScale = headScale;

            if (transform.localScale.x < 0.15f || shroomBaseObject.transform.localScale.x < 0.15f) {
                UnityEngine.Object.Destroy(gameObject);
                UnityEngine.Object.Destroy(shroomBaseObject);
            }
        }
    }
    public void OnCollisionEnter(UnityEngine.Collision collisionInst) {
        // Nothing clears dying, so one floor or wall contact dooms the shroom.
        if (collisionInst.gameObject.tag == "ArenaFloorCube" || collisionInst.gameObject.tag == "ArenaWallCube") dying = true;
    }
}
