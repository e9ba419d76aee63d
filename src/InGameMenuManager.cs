/*
 * Drives the in-game overlays: pause, end of game, the yes/no confirmation and the tutorial. It
 * shows them by toggling GUI textures and texts, stops play with Time.timeScale, and sets the game
 * manager's running flag. Before each screen is rebuilt, ResetElements hides the shared panel
 * elements. mode records whether the pause or end screen sits underneath, so HideYesNo can redraw
 * it after a cancel. While a dialog is open, yesNoMode blocks a second dialog and Resume. Once OK
 * starts a scene load, isLoadingLevel turns every later button call into a no-op.
 */
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class InGameMenuManager : MonoBehaviour
{
    public GameManagement gameManagementInst;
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
    public GUITexture bgTut;
    public GUIText txtTutMove;
    public GUIText txtTutJump;
    public GUIText txtTutWitty;
    /// <summary>
    /// Left at its default of 0; the mode constants name which overlay is active.
    /// </summary>
    public static int MODE_NONE;

    public static int MODE_PAUSE = 1;

    public static int MODE_ENDGAME = 2;

    public static int MODE_TUTORIAL = 3;

    /// <summary>
    /// Left at its default of 0, meaning no confirmation dialog is open.
    /// </summary>
    public static int MODE_YESNO_NONE;

    public static int MODE_YESNO_RESTART = 1;

    public static int MODE_YESNO_EXIT = 2;

    /// <summary>
    /// Set by Start, ShowPause, ShowEndGame and the tutorial dismissal; HideYesNo reads it to
    /// choose which screen to rebuild.
    /// </summary>
    public int mode;

    public int yesNoMode;

    public bool isLoadingLevel;

    /// <summary>
    /// Kept so that ShowEndGameDefault can rebuild the same result screen after a dialog over it is
    /// cancelled.
    /// </summary>
    private int _winningPlayerSaved;

    /// <summary>
    /// Once a run beats the stored best, that time is written as the new best, so the strict
    /// comparison alone would fail on a rebuild; this flag keeps the first answer.
    /// </summary>
    private bool _isNewHighscore;

    /// <summary>
    /// Hides the ad and all shared overlays, then either freezes time for the tutorial or lets the
    /// game run with no overlay.
    /// </summary>
    public virtual void Start()
    {
        HideAd.DoHideAd();
        yesNoMode = MODE_YESNO_NONE;
        ResetElements();
        int isFirstTime = 1;
        if (isFirstTime == 0)
        {
            Time.timeScale = 0f;
            gameManagementInst.isGameRunning = false;
            mode = MODE_TUTORIAL;
            bgTut.enabled = true;
            txtTutMove.enabled = true;
            txtTutJump.enabled = true;
            txtTutWitty.enabled = true;
        }
        else
        {
            Time.timeScale = 1f;
            mode = MODE_NONE;
            bgTut.enabled = false;
            txtTutMove.enabled = false;
            txtTutJump.enabled = false;
            txtTutWitty.enabled = false;
        }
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

    /// <summary>
    /// Only the tutorial screen needs per-frame input here; the other screens are driven by calls
    /// from outside.
    /// </summary>
    public virtual void Update()
    {
        if (mode == MODE_TUTORIAL)
        {
            // Any touch that began this frame, or a left mouse click, dismisses the tutorial,
            // marks it as shown in Preferences and restarts time and play.
            bool keyPressed = false;
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Began)
                    keyPressed = true;
            }
            if (Input.GetMouseButtonDown(0))
                keyPressed = true;
            if (keyPressed)
            {
                Preferences.setIsTutShown(1);
                Time.timeScale = 1f;
                gameManagementInst.isGameRunning = true;
                mode = MODE_NONE;
                bgTut.enabled = false;
                txtTutMove.enabled = false;
                txtTutJump.enabled = false;
                txtTutWitty.enabled = false;
            }
        }
    }

    /// <summary>
    /// Does nothing while a scene loads or a dialog is open, so Resume can't bypass an unanswered
    /// confirmation. mode is left unchanged.
    /// </summary>
    public virtual void Resume()
    {
        if (isLoadingLevel)
            return;
        if (yesNoMode != MODE_YESNO_NONE)
            return;
        HideAd.DoHideAd();
        ResetElements();
        Time.timeScale = 1f;
        gameManagementInst.isGameRunning = true;
    }

    /// <summary>
    /// Stops time and play and clears any dialog state. It then rebuilds the pause panel with
    /// resume, restart and exit. HideYesNo also calls it to restore the panel after a cancel.
    /// </summary>
    public virtual void ShowPause()
    {
        if (isLoadingLevel)
            return;
        Time.timeScale = 0f;
        mode = MODE_PAUSE;
        yesNoMode = MODE_YESNO_NONE;
        gameManagementInst.isGameRunning = false;
        ResetElements();
        bgEndGame.enabled = true;
        txtPaused.enabled = true;
        btnResume.enabled = true;
        btnRestart.enabled = true;
        btnExit.enabled = true;
        // Only RGB is changed, so each button keeps its alpha; pause uses a darker grey than the
        // end screen.
        Color restartColor = btnRestart.color;
        restartColor.r = 0.4117647f;
        restartColor.g = 0.4117647f;
        restartColor.b = 0.4117647f;
        btnRestart.color = restartColor;
        Color exitColor = btnExit.color;
        exitColor.r = 0.4117647f;
        exitColor.g = 0.4117647f;
        exitColor.b = 0.4117647f;
        btnExit.color = exitColor;
    }

    public virtual void ShowEndGameDefault()
    {
        ShowEndGame(_winningPlayerSaved);
    }

    /// <summary>
    /// A winningPlayer of -1 means a survival round that shows a time; any other value is a player
    /// number whose win is announced. Unlike pause, this does not change Time.timeScale.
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
        // Survival round: the main text shows the survival time, and the caption tells whether it
        // set a new best.
        if (winningPlayer == -1)
        {
            imgBgFinalScoreValue.enabled = false;
            txtHighscoreCaption.material.color = Color.white;
            float highscore = Preferences.getCurrentHighscore();
            // The test is strictly greater, so a tie keeps the old best. The stored best line is
            // shown only when it was not beaten. A rebuild after a cancel keeps the new-best message.
            if (_isNewHighscore || gameManagementInst.survivalTime > highscore)
            {
                _isNewHighscore = true;
                txtHighscoreCaption.text = GetWinningMessage(winningPlayer, true);
                Preferences.setCurrentHighscore(gameManagementInst.survivalTime);
            }
            else
            {
                txtHighscoreCaption.text = GetWinningMessage(winningPlayer, false);
                txtHighscoreCaptionValue.enabled = true;
                // The padding spaces are part of the label layout; for example, a best of 83.456
                // shows as 01:23.45.
                txtHighscoreCaptionValue.text = "Highscore:             " + FormatSeconds(highscore);
            }

            txtFinalScoreValue.text = FormatSeconds(gameManagementInst.survivalTime);
        }
        else
        {
            imgBgFinalScoreValue.enabled = true;
            // Player 1's text is tinted red, and every other player number is tinted blue.
            if (winningPlayer == 1)
            {
                txtFinalScoreValue.material.color = new Color(0.890625f, 0.1796875f, 0.1796875f);
            }
            else
            {
                txtFinalScoreValue.material.color = new Color(0.3515625f, 0.54296875f, 0.70703125f);
            }
            // The score captions are blanked, so the main text carries only the winner message.
            txtHighscoreCaption.text = string.Empty;
            txtFinalScoreValue.text = GetWinningMessage(winningPlayer, true);
            txtHighscoreCaptionValue.text = string.Empty;
        }

        // These are shown for both branches; the final-score background was already set in the
        // branch above.
        bgEndGame.enabled = true;
        txtFinalScoreValue.enabled = true;
        txtHighscoreCaption.enabled = true;
        btnRestart.enabled = true;
        btnExit.enabled = true;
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

    /// <summary>
    /// isHighScore only matters for -1: true gives the new-best caption and false the survival-time
    /// caption.
    /// </summary>
    public virtual string GetWinningMessage(int winningPlayer, bool isHighScore)
    {
        return winningPlayer != -1 ? "Player " + winningPlayer + " wins!" : (!isHighScore ? "Your Survival Time:" : "New Highscore!");
    }

    /// <summary>
    /// Opens only when no dialog is open. The shared elements are not reset, so the pause or end
    /// panel stays visible beneath the prompt.
    /// </summary>
    public virtual void ShowRestartYesNo()
    {
        if (isLoadingLevel)
            return;
        if (yesNoMode != MODE_YESNO_NONE)
            return;
        yesNoMode = MODE_YESNO_RESTART;
        txtYesNo.text = "Restart?";
        bgYesNo.enabled = true;
        txtYesNo.enabled = true;
        btnOk.enabled = true;
        btnCancel.enabled = true;
    }

    public virtual void ShowExitYesNo()
    {
        if (isLoadingLevel)
            return;
        if (yesNoMode != MODE_YESNO_NONE)
            return;
        yesNoMode = MODE_YESNO_EXIT;
        txtYesNo.text = "Exit?";
        bgYesNo.enabled = true;
        txtYesNo.enabled = true;
        btnOk.enabled = true;
        btnCancel.enabled = true;
    }

    /// <summary>
    /// Clears the dialog and rebuilds the screen beneath from mode. Any mode other than pause,
    /// including MODE_NONE, rebuilds the end screen.
    /// </summary>
    public virtual void HideYesNo()
    {
        if (isLoadingLevel)
            return;
        yesNoMode = MODE_YESNO_NONE;
        if (mode == MODE_PAUSE)
        {
            ShowPause();
        }
        else
        {
            ShowEndGameDefault();
        }
    }

    /// <summary>
    /// A restart confirmation reloads the current scene by index; any other dialog mode, including
    /// none, loads the main menu scene.
    /// </summary>
    public virtual void OK()
    {
        if (isLoadingLevel)
            return;
        if (yesNoMode == MODE_YESNO_RESTART)
        {
            // The flag is set before the load starts, so button presses during the load are
            // ignored.
            isLoadingLevel = true;
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            isLoadingLevel = true;
            // Time.timeScale carries across scene loads, and pause left it at 0.
            Time.timeScale = 1f;
            Application.LoadLevel("main_menu_desk");
        }
    }

    public virtual void Cancel()
    {
        if (isLoadingLevel)
            return;
        HideYesNo();
    }

    /// <summary>
    /// Truncates to whole hundredths, then splits them into minutes, seconds and hundredths.
    /// Example: 125.678 gives 12567 hundredths, shown as 02:05.67. Minutes never wrap into hours,
    /// and each field is padded to at least two digits.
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
