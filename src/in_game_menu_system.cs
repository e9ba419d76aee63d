/*
 * Runs the in-game overlay menu that pauses play or shows the end-of-game result. Start builds
 * four menu groups (paused, restart, exit, end_game), and menuGroupIndex picks the group that is
 * drawn. OnGUI draws that group's labels as buttons. While the menu is hidden, Update opens the
 * pause group on Fire2, Fire3 or Escape; while it is shown, Update moves the highlight with the
 * vertical axis and fires the highlighted item on Fire1. ClickedButton calls the item's action,
 * which switches group through ChangeMenuGroup, resumes play, or shows the loading overlay and
 * loads a scene. ShowEndGame opens the end screen and saves a new survival highscore through
 * Preferences.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class in_game_menu_system : MonoBehaviour
{
    /// <summary>
    /// Its isGameRunning is cleared whenever the menu opens and set again on resume or restart; its
    /// survivalTime is compared with the stored highscore in ShowEndGame.
    /// </summary>
    public GameManagement gameManagementInst;
    public GUIText txtFinalScoreValue;
    public GUITexture imgBgFinalScoreValue;
    public GUIText txtHighscoreCaption;
    public GUIText txtHighscoreCaptionValue;
    public GUIText txtPaused;
    
    private int _winningPlayerSaved;
    
    /// <summary>
    /// Gates OnGUI and all navigation in Update; ShowPause and ShowEndGame set it, and ResumeGame
    /// is the only method here that clears it.
    /// </summary>
    private bool isMenuVisible;
    public CustomMenuGroup[] menuGroups;
    /// <summary>
    /// Index into menuGroups of the group being shown; change it through ChangeMenuGroup so that
    /// ActiveButton and Submited are resized and reset with it.
    /// </summary>
    public int menuGroupIndex;
    public GUISkin NormalSkin;
    public GUISkin ClickedSkin;
    /// <summary>
    /// Once an item has been fired, vertical navigation is ignored until ChangeMenuGroup clears
    /// this; Fire1 itself is not blocked by it.
    /// </summary>
    private bool Submited;
    /// <summary>
    /// One flag per item of the current group; a true flag draws that button with ClickedSkin
    /// instead of NormalSkin.
    /// </summary>
    private bool[] ActiveButton;
    /// <summary>
    /// Set after each selection step so a held stick moves the highlight by one item per push; it
    /// is released once the axis is back within plus or minus 0.2.
    /// </summary>
    private bool JoystickMoveLock;
    public Vector2 pos;
    public int vertical_offset;
    public int vertical_spacing;
    private bool isLoading;
    public GUITexture guiLoadingText;
    public GUITexture guiLoadingBg;
    
    public in_game_menu_system()
    {
        // Defaults only; Start replaces both spacing values.
        vertical_offset = 80;
        vertical_spacing = 120;
    }
    
    public virtual void Start()
    {
        // menuGroups exists only after this call, so it must come before GetMenuItems;
        // ActiveButton is then sized from the group at menuGroupIndex.
        BuildMenuGroups();
        CustomMenuItem[] menuItems;
        menuItems = GetMenuItems();
        ActiveButton = new bool[menuItems.Length];
        vertical_spacing = 160;
        // Example: with a screen height of 720 the offset is 360 - 160 + 20 = 220, so the three
        // pause buttons sit at y 220, 380 and 540, plus pos.y.
        vertical_offset = Screen.height / 2 - vertical_spacing + 20;
        isLoading = false;
        
        // Fading text
        Color color;
        int alpha;
        alpha = 0;
        // The integer 0 becomes alpha 0.0, so the loading text and background start fully
        // transparent.
        color = guiLoadingText.color;
        color.a = alpha;
        guiLoadingText.color = color;
        
        // Fading bg
        Color color2;
        int alpha2;
        alpha2 = 0;
        color2 = guiLoadingBg.color;
        color2.a = alpha2;
        guiLoadingBg.color = color2;
    }
    
    public virtual void OnGUI()
    {
        if (!isMenuVisible)
        {
            return;
        }
        
        string[] buttonNames;
        buttonNames = GetMenuItemsAsStrings();
        
        // Focus is found by control name, and the names are the item labels, so every label inside
        // a group must be distinct.
        GUI.FocusControl(buttonNames[menuGroups[menuGroupIndex].selectedIndex]);
        
        int i;
        i = 0;
        while (i < buttonNames.Length)
        {
          // The name applies to the next control created, so it has to be set immediately before
          // the matching GUI.Button call.
          GUI.SetNextControlName(buttonNames[i]);
          if (ActiveButton[i])
          {
              GUI.skin = ClickedSkin;
          }
          else
          {
              GUI.skin = NormalSkin;
          }
          // The click result of GUI.Button is not read, so a mouse click here does not run an
          // action; items fire only through Fire1 in Update.
          GUI.Button(new Rect(Screen.width / 2 + pos.x, vertical_offset + i * vertical_spacing + pos.y, 100, 20), buttonNames[i]);
          i++;
        }
    }
    
    public virtual void Update()
    {
        // Escape is checked with GetKey, as a held key, but once the menu is visible this branch
        // no longer applies, so holding it does not reopen the menu.
        if (!isMenuVisible &&
            (Input.GetButtonDown("Fire3") || Input.GetButtonDown("Fire2") || Input.GetKey(KeyCode.Escape))) // Escape
        {
            ShowPause();
            // Blocks Fire1 and navigation for the rest of this frame; if the stick is centered,
            // the neutral-axis check below releases the lock again in the same frame.
            JoystickMoveLock = true;
        }
        else if (!isMenuVisible)
        {
            return;
        }
        
        CustomMenuItem[] menuItems;
        menuItems = GetMenuItems();
        
        // Since the Input Manager sends a pacakge of "0" when not holding down the joystick direction,
        // we need to decouple it from the number of 
        if (!JoystickMoveLock)
        {
            // Fire1 is handled before navigation, and an action that switches group also clears
            // Submited inside ChangeMenuGroup.
            if (Input.GetButtonDown("Fire1"))
            {
                ActiveButton[menuGroups[menuGroupIndex].selectedIndex] = true;
                Submited = true;
                ClickedButton(menuGroups[menuGroupIndex].selectedIndex);
            }
            
            // A positive axis moves the highlight up, toward lower indexes, and wraps: in the
            // three-item pause group, index 0 goes to 2.
            if (Input.GetAxisRaw("Vertical") > 0.2f)
            {
                if (!Submited)
                {
                    JoystickMoveLock = true;
                    menuGroups[menuGroupIndex].selectedIndex = menuGroups[menuGroupIndex].selectedIndex - 1;
                    if (menuGroups[menuGroupIndex].selectedIndex < 0)
                    {
                        menuGroups[menuGroupIndex].selectedIndex = menuItems.Length - 1;
                    }
                }
            }
            // A negative axis moves down and wraps the other way, so index 2 in the pause group
            // goes back to 0.
            if (Input.GetAxisRaw("Vertical") < -0.2f)
            {
                if (!Submited)
                {
                    JoystickMoveLock = true;
                    menuGroups[menuGroupIndex].selectedIndex = menuGroups[menuGroupIndex].selectedIndex + 1;
                    if (menuGroups[menuGroupIndex].selectedIndex > menuItems.Length - 1)
                    {
                            menuGroups[menuGroupIndex].selectedIndex = 0;
                    }
                }
            }
        }
        
        // The lock is released only when the axis is neutral, which gives one step per stick push.
        if (!(Input.GetAxisRaw("Vertical") > 0.2f) &&
            !(Input.GetAxisRaw("Vertical") < -0.2f))
        {
          JoystickMoveLock = false;
        }
        
        // Fades the loading background in at 0.8 alpha per second until it reaches 0.7; from 0.3
        // this takes about half a second, and the last step can end slightly above 0.7.
        if (isLoading &&
            !(guiLoadingBg.color.a >= 0.7f))
        {
            float alpha;
            Color color;
            alpha = (guiLoadingBg.color.a + (Time.deltaTime * 0.8f));
            color = guiLoadingBg.color;
            color.a = alpha;
            guiLoadingBg.color = color;
        }
    }
    
    /// <summary>
    /// Hides all overlay texts and makes the loading text and background transparent;
    /// BuildMenuGroups and ResumeGame call it.
    /// </summary>
    public virtual void ResetElements()
    {
        imgBgFinalScoreValue.enabled = false;
        txtFinalScoreValue.enabled = false;
        txtHighscoreCaption.enabled = false;
        txtPaused.enabled = false;
        txtHighscoreCaptionValue.enabled = false;
        
        // Fading text
        Color color;
        int alpha;
        alpha = 0;
        color = guiLoadingText.color;
        color.a = alpha;
        guiLoadingText.color = color;
        
        // Fading bg
        Color color2;
        int alpha2;
        alpha2 = 0;
        color2 = guiLoadingBg.color;
        color2.a = alpha2;
        guiLoadingBg.color = color2;
    }
    
    /// <summary>
    /// Runs the action of item index in the current group. index must be valid for that group.
    /// </summary>
    public virtual void ClickedButton(int index)
    {
        MonoBehaviour.print(RuntimeServices.op_Addition("Clicked button ", index));
        CustomMenuItem[] menuItems;
        menuItems = GetMenuItems();
        // action() runs here, so the actions written as plain methods do all their work during
        // this call and hand back null; ResumeGame is an iterator, so its body runs only under
        // StartCoroutine.
        StartCoroutine(menuItems[index].action());
    }
    
    /// <summary>
    /// Linear search by id: if several groups shared an id the last one would win, and an unknown
    /// id only logs an error and leaves the current group unchanged.
    /// </summary>
    public virtual void ChangeMenuGroup(string id)
    {
        int i;
        i = -1;
        int j;
        j = 0;
        while (j < Extensions.get_length(menuGroups))
        {
            CustomMenuGroup ci;
            ci = menuGroups[j];
            if (ci.id == id)
            {
                i = j;
            }
            
            j++;
        }
        if (i == -1)
        {
            Debug.LogError(RuntimeServices.op_Addition(id, " menuGroup not found"));
        }
        else
        {
            ChangeMenuGroup(i);
        }
    }
    
    /// <summary>
    /// index must be valid for menuGroups. The group's own selectedIndex is not reset, so returning
    /// to a group keeps the item that was last highlighted there.
    /// </summary>
    public virtual void ChangeMenuGroup(int index)
    {
        ActiveButton = new bool[menuGroups[index].menuItems.Length];
        Submited = false;
        // Enabled for every group, including end_game, whose caption is empty.
        txtPaused.enabled = true;
        txtPaused.text = menuGroups[index].caption;
        menuGroupIndex = index;
    }
    
    public virtual string[] GetMenuItemsAsStrings()
    {
        return menuGroups[menuGroupIndex].getMenuItemAsString();
    }
    
    public virtual CustomMenuItem[] GetMenuItems()
    {
        return menuGroups[menuGroupIndex].menuItems;
    }
    
    /// <summary>
    /// Time.timeScale 0 freezes time-based play, while Update still runs and GetAxisRaw is
    /// unaffected, so the menu stays navigable.
    /// </summary>
    public virtual void ShowPause()
    {
        // Loading BG
        float alpha;
        Color color;
        // The background alpha is set to 0.55 as a dim backdrop behind the menu.
        alpha = 0.55f;
        color = guiLoadingBg.color;
        color.a = alpha;
        guiLoadingBg.color = color;

        Time.timeScale = 0f;
        gameManagementInst.isGameRunning = false;
        isMenuVisible = true;
        ChangeMenuGroup("paused");
    }
    
    /// <summary>
    /// Unlike ShowPause, this leaves Time.timeScale as it was.
    /// </summary>
    public virtual void ShowEndGame(int winningPlayer)
    {
        // Loading BG
        float alpha;
        Color color;
        alpha = 0.55f;
        color = guiLoadingBg.color;
        color.a = alpha;
        guiLoadingBg.color = color;
        
        gameManagementInst.isGameRunning = false;
        isMenuVisible = true;
        ChangeMenuGroup("end_game");
        _winningPlayerSaved = winningPlayer;
        
        // A winningPlayer of -1 takes the survival-time branch; any other value is shown as a
        // player win.
        if (winningPlayer == -1)
        {
            imgBgFinalScoreValue.enabled = false;
            txtHighscoreCaption.material.color = Color.white;
            
            bool isHighScore;
            isHighScore =  false;
            float highscore;
            highscore = Preferences.getCurrentHighscore();
            // Only a strictly greater time is saved; for example, a stored 60.5 against a run of
            // 72.31 shows "New Highscore!", stores 72.31 and displays "01:12.31".
            if (gameManagementInst.survivalTime > highscore)
            {
                txtHighscoreCaption.text = GetWinningMessage(winningPlayer, true);
                
                Preferences.setCurrentHighscore(gameManagementInst.survivalTime);
                
                isHighScore = true;
            }
            else
            {
                txtHighscoreCaption.text = GetWinningMessage(winningPlayer, false);
                
                isHighScore = false;
                txtHighscoreCaptionValue.enabled = true;
                // Only a run that misses the record shows the stored best under the caption.
                txtHighscoreCaptionValue.text = RuntimeServices.op_Addition("Highscore:             ", FormatSeconds(highscore));
            }
            
            txtFinalScoreValue.text = FormatSeconds(gameManagementInst.survivalTime);
        }
        else
        {
            imgBgFinalScoreValue.enabled = true;
            // Player 1 gets one text color and any other player number gets the other.
            if (winningPlayer == 1)
            {
                txtFinalScoreValue.material.color = new Color(228f / 256f, 46f / 256f, 46f / 256f);
            }
            else
            {
                txtFinalScoreValue.material.color = new Color(90f / 256f, 139f / 256f, 181f / 256f);
            }
            
            // The survival captions are cleared so that only "Player N wins!" shows in the
            // final-score text.
            txtHighscoreCaption.text = string.Empty;
            txtFinalScoreValue.text = GetWinningMessage(winningPlayer, true);
            txtHighscoreCaptionValue.text = string.Empty;
        }
        
        // Both texts are enabled in either branch; txtHighscoreCaptionValue is enabled only when a
        // survival run misses the record.
        txtFinalScoreValue.enabled = true;
        txtHighscoreCaption.enabled = true;
    }
    
    /// <summary>
    /// Builds the groups in a fixed order; ChangeMenuGroup(string) finds them by these ids, and
    /// ResetElements runs first so the overlays start hidden.
    /// </summary>
    public virtual void BuildMenuGroups()
    {
        ResetElements();
        menuGroups = new CustomMenuGroup[4];
        int i;
        i = 0;
        menuGroups[i] = new CustomMenuGroup();
        menuGroups[i].id = "paused";
        menuGroups[i].caption = "Paused";
        menuGroups[i].selectedIndex = 0;
        menuGroups[i].menuItems = new CustomMenuItem[3];
        menuGroups[i].menuItems[0] = new CustomMenuItem("Resume", (Func<IEnumerator>)this.ResumeGame);
        menuGroups[i].menuItems[1] = new CustomMenuItem("Restart", (Func<IEnumerator>)this.AskRestart);
        menuGroups[i].menuItems[2] = new CustomMenuItem("Exit", (Func<IEnumerator>)this.AskExit);
        
        i = 1;
        menuGroups[i] = new CustomMenuGroup();
        menuGroups[i].id = "restart";
        menuGroups[i].caption = "Restart game?";
        // Both confirmation groups start with index 1, the "No" item, highlighted.
        menuGroups[i].selectedIndex = 1;
        menuGroups[i].menuItems = new CustomMenuItem[2];
        float textAlpha;
        textAlpha = default(float);
        Color textColor;
        textColor = default(Color);
        // The action object holds a reference to this menu; the default color and alpha passed in
        // are replaced inside Invoke.
        menuGroups[i].menuItems[0] = new CustomMenuItem("Yes", (Func<IEnumerator>)new in_game_menu_system.RestartYesAction(textColor, textAlpha, this).Invoke);
        menuGroups[i].menuItems[1] = new CustomMenuItem("No", (Func<IEnumerator>)this.CancelRestart);
        
        i = 2;
        menuGroups[i] = new CustomMenuGroup();
        menuGroups[i].id = "exit";
        menuGroups[i].caption = "Exit to main menu?";
        menuGroups[i].selectedIndex = 1;
        menuGroups[i].menuItems = new CustomMenuItem[2];
        float textAlpha1;
        textAlpha1 = default(float);
        Color bgColor1;
        bgColor1 = default(Color);
        float bgAlpha2;
        bgAlpha2 = default(float);
        Color textColor2;
        textColor2 = default(Color);
        menuGroups[i].menuItems[0] = new CustomMenuItem("Yes", (Func<IEnumerator>)new in_game_menu_system.ExitYesAction(bgAlpha2, textColor2, this, bgColor1, textAlpha1).Invoke);
        menuGroups[i].menuItems[1] = new CustomMenuItem("No", (Func<IEnumerator>)this.CancelExit);
        
        i = 3;
        menuGroups[i] = new CustomMenuGroup();
        menuGroups[i].id = "end_game";
        menuGroups[i].caption = string.Empty;
        menuGroups[i].selectedIndex = 0;
        menuGroups[i].menuItems = new CustomMenuItem[2];
        float textAlpha3;
        textAlpha3 = default(float);
        Color textColor3;
        textColor3 = default(Color);
        menuGroups[i].menuItems[0] = new CustomMenuItem("Restart", (Func<IEnumerator>)new in_game_menu_system.EndGameRestartAction(this, textColor3, textAlpha3).Invoke);
        float textAlpha4;
        textAlpha4 = default(float);
        Color textColor4;
        textColor4 = default(Color);
        menuGroups[i].menuItems[1] = new CustomMenuItem("Exit", (Func<IEnumerator>)new in_game_menu_system.EndGameExitAction(this, textColor4, textAlpha4).Invoke);
    }
    
    public virtual string GetWinningMessage(int winningPlayer, bool isHighScore)
    {
        // isHighScore matters only for -1: (-1, true) gives "New Highscore!", (-1, false) gives
        // "Your Survival Time:", and (2, any) gives "Player 2 wins!".
        return ((winningPlayer == -1 ? !isHighScore ? "Your Survival Time:" : "New Highscore!" : RuntimeServices.op_Addition(RuntimeServices.op_Addition("Player ", winningPlayer), " wins!")));
    }
    
    public static string FormatSeconds(float elapsed)
    {
        int hundredths;
        // The "00" format only pads, so 6000 seconds gives 100 minutes and the result "100:00.00".
        hundredths = (int)(elapsed * 100);
        int minutes;
        minutes = hundredths / 6000;
        int secs;
        secs = hundredths % 6000 / 100;
        int hunds;
        hunds = hundredths % 100;
        return string.Format("{0:00}:{1:00}.{2:00}", minutes, secs, hunds);
    }
    
    /// <summary>
    /// Restores normal time and hides the menu; isGameRunning turns true only after the next
    /// fixed-update step.
    /// </summary>
    internal IEnumerator ResumeGame()
    {
        Debug.Log("Resume");
        ResetElements();
        Time.timeScale = 1f;
        isMenuVisible = false;
        yield return new WaitForFixedUpdate();
        gameManagementInst.isGameRunning = true;
    }
    
    /// <summary>
    /// These four return null instead of yielding, so they switch group as soon as action() is
    /// called in ClickedButton.
    /// </summary>
    internal IEnumerator AskRestart()
    {
        Debug.Log("Restart");
        ChangeMenuGroup("restart");
        return null;
    }
    
    internal IEnumerator AskExit()
    {
        Debug.Log("Exit");
        ChangeMenuGroup("exit");
        return null;
    }
    
    internal IEnumerator CancelRestart()
    {
        Debug.Log("Restart - NO");
        ChangeMenuGroup("paused");
        return null;
    }
    
    internal IEnumerator CancelExit()
    {
        Debug.Log("Exit - NO");
        ChangeMenuGroup("paused");
        return null;
    }
    
    /// <summary>
    /// Shows the loading text, restores time and the running flag, then reloads the current scene
    /// by its index.
    /// </summary>
    [Serializable]
    internal class RestartYesAction
    {
        internal Color textColor;
        internal float textAlpha;
        internal in_game_menu_system owner;
        public RestartYesAction(Color color, float alpha, in_game_menu_system menu)
        {
            textColor = color;
            textAlpha = alpha;
            owner = menu;
        }
        
        public IEnumerator Invoke()
        {
            Debug.Log("Restart - YES");
            owner.isLoading = true;
            textAlpha = 1f;
            // The loading text keeps its own color and only its alpha is raised to full.
            textColor = owner.guiLoadingText.color;
            textColor.a = textAlpha;
            owner.guiLoadingText.color = textColor;
            
            Time.timeScale = 1f;
            owner.gameManagementInst.isGameRunning = true;
            Application.LoadLevel(Application.loadedLevel);
            return null;
        }
    }
    
    /// <summary>
    /// Like the restart action, but it also sets the background to 0.3 so that Update fades it up
    /// toward 0.7, and it loads the main menu scene.
    /// </summary>
    [Serializable]
    internal class ExitYesAction
    {
        internal float bgAlpha;
        internal Color textColor;
        internal in_game_menu_system owner;
        internal Color bgColor;
        internal float textAlpha;
        public ExitYesAction(float bgAlphaValue, Color textColorValue, in_game_menu_system menu, Color bgColorValue, float textAlphaValue)
        {
            bgAlpha = bgAlphaValue;
            textColor = textColorValue;
            owner = menu;
            bgColor = bgColorValue;
            textAlpha = textAlphaValue;
        }
        
        /// <summary>
        /// Sets time back to 1 before going to the main menu, because timeScale is 0 while paused.
        /// </summary>
        public IEnumerator Invoke()
        {
            Debug.Log("Exit - YES");
            owner.isLoading = true;
            textAlpha = 1f;
            textColor = owner.guiLoadingText.color;
            textColor.a = textAlpha;
            owner.guiLoadingText.color = textColor;
            bgAlpha = 0.3f;
            bgColor = owner.guiLoadingBg.color;
            bgColor.a = bgAlpha;
            owner.guiLoadingBg.color = bgColor;
            
            Time.timeScale = 1f;
            Application.LoadLevel("main_menu_desk");
            return null;
        }
    }

    /// <summary>
    /// Same steps as RestartYesAction, reached from the end_game group.
    /// </summary>
    [Serializable]
    internal class EndGameRestartAction
    {
        internal in_game_menu_system owner;
        internal Color textColor;
        internal float textAlpha;
        public EndGameRestartAction(in_game_menu_system menu, Color color, float alpha)
        {
            owner = menu;
            textColor = color;
            textAlpha = alpha;
        }
        
        public IEnumerator Invoke()
        {
            Debug.Log("End Game - Restart");
            owner.isLoading = true;
            textAlpha = 1f;
            textColor = owner.guiLoadingText.color;
            textColor.a = textAlpha;
            owner.guiLoadingText.color = textColor;
            
            Time.timeScale = 1f;
            owner.gameManagementInst.isGameRunning = true;
            Application.LoadLevel(Application.loadedLevel);
            return null;
        }
    }
    /// <summary>
    /// Leaves Time.timeScale unchanged before loading the main menu.
    /// </summary>
    [Serializable]
    internal class EndGameExitAction
    {
        internal in_game_menu_system owner;
        internal Color textColor;
        internal float textAlpha;
        public EndGameExitAction(in_game_menu_system menu, Color color, float alpha)
        {
            owner = menu;
            textColor = color;
            textAlpha = alpha;
        }
        
        public IEnumerator Invoke()
        {
            Debug.Log("End Game - Exit");
            owner.isLoading = true;
            textAlpha = 1f;
            textColor = owner.guiLoadingText.color;
            textColor.a = textAlpha;
            owner.guiLoadingText.color = textColor;
            
            Application.LoadLevel("main_menu_desk");
            return null;
        }
    }
}
