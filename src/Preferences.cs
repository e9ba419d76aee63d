/// <summary>
/// The stored settings: best survival time, player name and the tutorial flag, kept in PlayerPrefs.
/// </summary>
public static class Preferences
{
    public static System.String PLAYER_PREF_PLAYERNAME = "playername";

    /// <summary>
    /// 0 when no time is stored yet.
    /// </summary>
    public static System.Single getCurrentHighscore()
    {
        return UnityEngine.PlayerPrefs.GetFloat(GameManagement.PLAYER_PREF_HIGHSCORE, 0f);
    }

    public static void setCurrentHighscore(System.Single highscore)
    {
        UnityEngine.PlayerPrefs.SetFloat(GameManagement.PLAYER_PREF_HIGHSCORE, highscore);
    }

    /// <summary>
    /// Empty when no name is stored yet.
    /// </summary>
    public static System.String getPlayerName()
    {
        return UnityEngine.PlayerPrefs.GetString(PLAYER_PREF_PLAYERNAME, System.String.Empty);
    }

    public static void setPlayerName(System.String playerName)
    {
        UnityEngine.PlayerPrefs.SetString(PLAYER_PREF_PLAYERNAME, playerName);
    }

    public static void setIsTutShown(System.Int32 isTutShown)
    {
        UnityEngine.PlayerPrefs.SetInt(GameManagement.PLAYER_PREF_TUTSHOWN, isTutShown);
    }
}
