/// <summary>
/// Shrinks its object by 0.05 per second on every axis and destroys it once the x scale drops below
/// 0.15; from a scale of 1 that takes 17 seconds.
/// </summary>
[System.Serializable]
public class SnowObjShrink : UnityEngine.MonoBehaviour {
    public void Start() {
    }
    public void Update() {
        UnityEngine.Vector3 scale = transform.localScale;
        scale.x -= 0.05f * UnityEngine.Time.deltaTime;
        scale.y -= 0.05f * UnityEngine.Time.deltaTime;
        scale.z -= 0.05f * UnityEngine.Time.deltaTime;
        transform.localScale = scale;
        if (transform.localScale.x < 0.15f) UnityEngine.Object.Destroy(gameObject);
    }
}
