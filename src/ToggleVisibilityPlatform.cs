/// <summary>
/// Hides its own object when it starts by setting it inactive.
/// </summary>
[System.Serializable]
public class ToggleVisibilityPlatform : UnityEngine.MonoBehaviour {
    public void Start() => gameObject.active = false;
    public void Update() {
    }
}
