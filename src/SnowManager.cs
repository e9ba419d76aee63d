/// <summary>
/// Sets four snow launcher objects active together when this component is enabled, and inactive
/// through DeactivateLaunchers. Also supplies the title text for each level of this challenge.
/// </summary>
[System.Serializable]
public class SnowManager : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject snowLauncher1;
    public UnityEngine.GameObject snowLauncher2;
    public UnityEngine.GameObject snowLauncher3;
    public UnityEngine.GameObject snowLauncher4;
    public GameManagement gameManagement;
    public void Start() {
    }
    // Switching the challenge on starts the four launchers throwing.
    public void OnEnable() => SetLaunchersActive(true);
    public void DeactivateLaunchers() => SetLaunchersActive(false);
    void SetLaunchersActive(bool active) {
        snowLauncher1.active = active;
        snowLauncher2.active = active;
        snowLauncher3.active = active;
        snowLauncher4.active = active;
    }
    public static string GetLevelDescription(int currentLevel) {
        // Every level from 4 up shares one title, and anything below 2, including zero or
        // negative, gets the last one.
        if (currentLevel >= 4) return "Ice Avalanche";
        if (currentLevel == 3) return "Ice Machine Rage Attack";
        if (currentLevel == 2) return "Bad Xmas Family Party";
        return "Some Ice Sir?";
    }
}
