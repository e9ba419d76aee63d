/*
 * Shows the end-of-game results screen and forwards pause input to a separate in-game menu object.
 * Start hides the shared overlay elements and runs time normally. Update then watches for the
 * pause button every frame. ShowEndGame hides everything and fills in either survival-time or
 * winner text. It then shows the end panel with restart and exit. While isLoadingLevel is true,
 * ShowEndGame does nothing.
 */
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class InGameMenuManagerOUYA : MonoBehaviour
{
    public GameManagement gameManagementInst;
    public in_game_menu_system inGameMenuSystem;
    public GUITexture btnRestart;
    public GUITexture btnResume;
    public GUITexture bgYesNo;
    public GUITexture bgEndGame;
    public GUIText txtFinalScoreValue;
    public GUITexture imgBgFinalScoreValue;
    public GUIText txtHighscoreCaption;
    public GUIText txtHighscoreCaptionValue;
    public GUIText txtPaused;
    public GUIText txtYesNo;
    public GUITexture btnOk;
    public GUITexture btnCancel;
    public GUITexture btnExit;
    public static int MODE_NONE;

    public static int MODE_PAUSE = 1;

    public static int MODE_ENDGAME = 2;

    public static int MODE_YESNO_NONE;

    public static int MODE_YESNO_RESTART = 1;

    public static int MODE_YESNO_EXIT = 2;

    public int mode;

    public int yesNoMode;

    public bool isLoadingLevel;

    private int _winningPlayerSaved;

    public virtual void Start()
    {
        yesNoMode = MODE_YESNO_NONE;
        ResetElements();
        Time.timeScale = 1f;
        mode = MODE_NONE;
    }

    public virtual void ResetElements()
    {
        btnRestart.enabled = false;
        btnResume.enabled = false;
        bgYesNo.enabled = false;
        bgEndGame.enabled = false;
        txtFinalScoreValue.enabled = false;
        txtHighscoreCaption.enabled = false;
        txtPaused.enabled = false;
        txtYesNo.enabled = false;
        btnOk.enabled = false;
        btnCancel.enabled = false;
        btnExit.enabled = false;
        txtHighscoreCaptionValue.enabled = false;
    }

    public virtual void Update()
    {

        // GetButtonDown fires once per press, but GetKey stays true for every frame Escape is
        // held, so the message repeats while it is held.
        if (Input.GetButtonDown("Fire3") || (Input.GetKey(KeyCode.Escape)))
        {
            // SendMessage calls a method named ShowPause, with the argument -1, on the scripts
            // attached to that object.
            inGameMenuSystem.SendMessage("ShowPause", -1);
        }
    }

    /// <summary>
    /// Rebuilds the end screen for the winner saved by the most recent ShowEndGame call.
    /// </summary>
    public virtual void ShowEndGameDefault()
    {
        ShowEndGame(_winningPlayerSaved);
    }

    /// <summary>
    /// -1 marks a survival round that shows a time; any other value is a player number.
    /// Time.timeScale is left as it is.
    /// </summary>
    public virtual void ShowEndGame(int winningPlayer)
    {
        if (isLoadingLevel)
            return;
        mode = MODE_ENDGAME;
        yesNoMode = MODE_YESNO_NONE;
        gameManagementInst.isGameRunning = false;
        _winningPlayerSaved = winningPlayer;
        ShowAd.DoShowAdEndScreen();
        ResetElements();
        if (winningPlayer == -1)
        {
            imgBgFinalScoreValue.enabled = false;
            txtHighscoreCaption.material.color = Color.white;
            float highscore = Preferences.getCurrentHighscore();
            // The test is strictly greater, so a tie does not count as a new best; a better time
            // is stored at once.
            if (gameManagementInst.survivalTime > highscore)
            {
                txtHighscoreCaption.text = GetWinningMessage(winningPlayer, true);
                Preferences.setCurrentHighscore(gameManagementInst.survivalTime);
            }
            else
            {
                txtHighscoreCaption.text = GetWinningMessage(winningPlayer, false);
                txtHighscoreCaptionValue.enabled = true;
                // The stored best is shown only when it was not beaten, for example 01:23.45 for
                // 83.456 seconds.
                txtHighscoreCaptionValue.text = "Highscore:             " + FormatSeconds(highscore);
            }

            txtFinalScoreValue.text = FormatSeconds(gameManagementInst.survivalTime);
        }
        else
        {
            imgBgFinalScoreValue.enabled = true;
            // Player 1's text is tinted red, and any other player number is tinted blue.
            if (winningPlayer == 1)
            {
                txtFinalScoreValue.material.color = new Color(0.890625f, 0.1796875f, 0.1796875f);
            }
            else
            {
                txtFinalScoreValue.material.color = new Color(0.3515625f, 0.54296875f, 0.70703125f);
            }
            // The score captions are blanked, so a win shows only the winner message.
            txtHighscoreCaption.text = string.Empty;
            txtFinalScoreValue.text = GetWinningMessage(winningPlayer, true);
            txtHighscoreCaptionValue.text = string.Empty;
        }

        bgEndGame.enabled = true;
        txtFinalScoreValue.enabled = true;
        txtHighscoreCaption.enabled = true;
        btnRestart.enabled = true;
        btnExit.enabled = true;
        // Only RGB is changed here, so the buttons keep their alpha.
        Color restartColor = btnRestart.color;
        restartColor.r = 0.5019608f;
        restartColor.g = 0.5019608f;
        restartColor.b = 0.5019608f;
        btnRestart.color = restartColor;
        Color exitColor = btnExit.color;
        exitColor.r = 0.5019608f;
        exitColor.g = 0.5019608f;
        exitColor.b = 0.5019608f;
        btnExit.color = exitColor;
    }

    public virtual string GetWinningMessage(int winningPlayer, bool isHighScore)
    {
        return winningPlayer != -1 ? "Player " + winningPlayer + " wins!" : (!isHighScore ? "Your Survival Time:" : "New Highscore!");
    }

    /// <summary>
    /// Truncates and never rounds up: 59.999 gives 5999 hundredths, shown as 00:59.99. Minutes are
    /// not wrapped into hours.
    /// </summary>
    public static string FormatSeconds(float elapsed)
    {
        int hundredths = (int)(elapsed * 100f);
        int minutes = hundredths / 6000;
        int secs = hundredths % 6000 / 100;
        int hunds = hundredths % 100;
        return string.Format("{0:00}:{1:00}.{2:00}", minutes, secs, hunds);
    }

    public virtual void Main()
    {
    }
}
