/*
 * Plays each scene through Play and Host text commands (scene starts, axes, buttons, keys, clicks,
 * typed text and waits) and then checks the loaded scene, the text Host.Show prints, found
 * components or stored preferences. Play.Start clears PlayerPrefs, so a test that needs a stored
 * value sets it first and then calls Host.Start. Scene names are checked only after a short wait,
 * since every test here expects the load to follow that wait rather than the press. All tests
 * share engine globals such as the loaded scene, Time.timeScale and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// <summary>One test for each job the game offers, played as a user plays it.</summary>
public class JobTests
{
    [Fact]
    public void SplashOpensTheMainMenu()
    {
        Play.Start("splash");
        Play.Do("wait 0.1");
        Assert.Equal("main_menu_desk", Play.Scene);
    }

    [Fact]
    public void MainMenuMovesTheFocusAroundAndPicksVersus()
    {
        Play.Start("main_menu_desk");
        // Pushing the vertical axis up once from the starting focus, then releasing it to 0, puts
        // the focus on Quit.
        Play.Do("axis Vertical 1", "axis Vertical 0");
        Assert.Contains("control \"Quit\" (focused)", Host.Show());
        // Two more down moves from Quit reach versus; Fire1 first shows the loading text at full
        // alpha, and the scene changes only after the wait.
        Play.Do("axis Vertical -1", "axis Vertical 0", "axis Vertical -1", "axis Vertical 0", "button Fire1");
        Assert.Equal(1f, Play.Find<GUITexture>("LoadingText").color.a);
        Play.Do("wait 0.02");
        Assert.Equal("input_selection", Play.Scene);
    }

    [Fact]
    public void MainMenuShowsTheBestTimeTruncated()
    {
        Play.Start("main_menu_desk");
        // With no stored best, the time shows as dashes.
        Assert.Contains("text Highscore: \"--:--.--\"", Host.Show());
        Preferences.setCurrentHighscore(75.999f);
        // Host.Start rather than Play.Start, so the stored best survives the restart; 75.999 s is
        // 1 min 15 s and shows as 01:15.99, so hundredths are cut, not rounded up to 01:16.00.
        Host.Start("main_menu_desk");
        Assert.Contains("text Highscore: \"01:15.99\"", Host.Show());
    }

    [Fact]
    public void TouchButtonsOpenTheirScenesAndBackReturns()
    {
        // Each touch button is tried from a freshly started menu; the loop ends in modal_editname,
        // whose back button then leads to the desk menu.
        foreach (var (button, scene) in new[] { ("BtnPlay", "main_gameplay"), ("BtnVersus", "input_selection"), ("BtnLeaderboard", "leaderboard"), ("BtnEditName", "modal_editname") })
        {
            Play.Start("main_menu_desk");
            Play.Do("click " + button, "wait 0.02");
            Assert.Equal(scene, Play.Scene);
        }
        Play.Do("click BtnBack", "wait 0.02");
        Assert.Equal("main_menu_desk", Play.Scene);
    }

    [Fact]
    public void EditNameStartsWithTheSavedNameAndSavesTheTypedOne()
    {
        PlayerPrefs.DeleteAll();
        Preferences.setPlayerName("Bob");
        Host.Start("modal_editname");
        Assert.Contains("control \"Bob\"", Host.Show());
        // Three backspaces erase the prefilled Bob before Ann is typed.
        Play.Do("type \\b\\b\\bAnn", "click BtnOk", "wait 0.02");
        Assert.Equal("Ann", Preferences.getPlayerName());
        Assert.Equal("main_menu_desk", Play.Scene);
    }

    [Fact]
    public void ControllerSelectionHandsTheChoiceToTheGame()
    {
        Play.Start("input_selection");
        // Space claims the keyboard for player 1, then the first joystick's button claims player
        // 2; the pad's name becomes its description.
        Play.Do("joysticks Pad X", "key Space", "key Joystick1Button0");
        string screen = Host.Show();
        Assert.Contains("text txtPlayer1ControllerDesc: \"Keyboard\"", screen);
        Assert.Contains("text txtPlayer2ControllerDesc: \"Pad X\"", screen);
        Play.Do("button Fire3", "wait 0.02");
        Assert.Equal("main_gameplay_desk", Play.Scene);
        // The choice must outlive the scene change, so it is read from the InputManagerCustom
        // instance.
        Assert.Equal(InputManagerCustom.KEYBOARD, InputManagerCustom.GetInstance().GetPlayerController(1));
        Assert.Equal(InputManagerCustom.JOY1, InputManagerCustom.GetInstance().GetPlayerController(2));
    }

    [Fact]
    public void SurvivalRoundBuildsTheArenaAndSwitchesTheChallengeEveryThirtySeconds()
    {
        Play.Start("main_gameplay");
        Assert.Contains("FloorCube(Clone) x126, WallCube(Clone) x42", Host.Show());
        string first = Play.Find<GUIText>("ChallengeDesc").text;
        // Just past 30 seconds the level text and challenge change, and the survival time reads
        // 00:30 plus hundredths.
        Play.Do("wait 30.1");
        Assert.Equal("Level 1", Play.Find<GUIText>("LevelNumber").text);
        Assert.NotEqual(first, Play.Find<GUIText>("ChallengeDesc").text);
        Assert.StartsWith("00:30.", Play.Find<GUIText>("SurvivalTime").text);
    }

    [Fact]
    public void EachSpawnerDropsItsHazardOnAFreeFloorTileWithItsShadow()
    {
        // Indexed by challenge slot; slot 1 has no single dropped hazard, so it is null and
        // skipped.
        string[] hazards = { "Stalker(Clone)", null, "Bomb(Clone)", "Candy(Clone)", "AngryBall(Clone)", "Shroom(Clone)" };
        foreach (int slot in new[] { 0, 2, 3, 4, 5 })
        {
            Play.Start("main_gameplay");
            // Calm stops every challenge and clears spawned clones, so only the chosen slot
            // spawns.
            Play.Challenge(Play.Calm(), slot);
            Play.Until(() => GameObject.Find(hazards[slot]) != null, 15);
            Vector3 drop = Play.Position(hazards[slot]);
            // A drop starts at height 9 or more over a tile centre: x on a half unit and z on a
            // whole unit, for example x 2.5 and z 1.
            Assert.True(drop.y >= 9 && Mathf.Abs(drop.x) <= 5.5f && Mathf.Abs(drop.z) <= 3f && (drop.x + 0.5f) % 1 == 0 && drop.z % 1 == 0, hazards[slot] + " at " + drop);
            Play.Do("wait 1.6");
            Assert.Equal(2f, Play.Position(hazards[slot]).y, 3);
            // The decay and shroom slots are checked without a shadow.
            if (slot != 3 && slot != 5)
                Assert.Equal(4f, Play.Position("Shadow(Clone)").y, 3);
        }
    }

    [Fact]
    public void AxesRollTheBallAndFire1JumpsIt()
    {
        Play.Start("main_gameplay");
        Play.Calm();
        Play.Do("axis Horizontal 1", "wait 1");
        Vector3 rolled = Play.Position("Ball1");
        // Horizontal 1 moves the ball to negative x; y 2 means it is still resting on the floor.
        Assert.True(rolled.x < -1 && rolled.y == 2, "ball at " + rolled);
        Assert.Equal(rolled.x, Play.Find<CameraFollow>("Main Camera").desiredCameraX, 0.2);
        Play.Do("axis Horizontal 0", "button Fire1", "wait 0.1");
        Assert.True(Play.Position("Ball1").y > 2.3f);
    }

    [Fact]
    public void FallingEndsTheSurvivalRoundWithANewHighscore()
    {
        Play.Start("main_gameplay");
        // Six seconds of rolling takes the ball off the arena; after Play.Start nothing is stored,
        // so any time is a new best and is saved exactly.
        Play.Do("axis Horizontal 1", "wait 6");
        string screen = Host.Show();
        Assert.Contains("text txtHighscoreCaption: \"New Highscore!\"", screen);
        Assert.Contains("text txtFinalScoreValue: \"" + Play.Find<GUIText>("SurvivalTime").text + "\"", screen);
        Assert.Equal(Play.Find<GameManagement>("GameManagement").survivalTime, Preferences.getCurrentHighscore());
    }

    [Fact]
    public void InVersusEachBallFollowsItsControllerAndTheFirstToFallLoses()
    {
        Play.Start("input_selection");
        Play.Do("joysticks Pad", "key Space", "key Joystick1Button0", "button Fire3", "wait 0.1");
        // Only the pad's ball rolls off, so player 1 wins while Ball1 stays at its start.
        Play.Do("axis HorizontalJoy1 1", "wait 6");
        Assert.Contains("text txtFinalScoreValue: \"Player 1 wins!\"", Host.Show());
        Assert.Equal(new Vector3(3, 2, 0), Play.Position("Ball1"));
    }

    [Fact]
    public void EscapePausesAndResumeGoesOn()
    {
        Play.Start("main_gameplay");
        Play.Do("key Escape");
        string screen = Host.Show();
        Assert.Contains("text txtPaused: \"Paused\"", screen);
        Assert.Contains("control \"Resume\" (focused)", screen);
        // Pausing stops time by setting the time scale to 0; resuming sets it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Play.Do("button Fire1", "wait 0.02");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Play.Find<GameManagement>("GameManagement").isGameRunning);
        Assert.DoesNotContain("control \"Resume\"", Host.Show());
    }

    [Fact]
    public void TouchPauseOverlayPausesAndResumes()
    {
        Play.Start("main_gameplay");
        Play.Do("click BtnPause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("texture BtnResume", Host.Show());
        Play.Do("click BtnResume");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("texture BtnResume", Host.Show());
    }

    [Fact]
    public void SceneLoaderShowsItsImageAndLoadsTheScene()
    {
        Play.Start("main_menu_desk");
        // The loader's image is shown at once, and the scene changes only after a frame.
        SceneLoader.Instance().Load("leaderboard");
        Assert.Contains("texture SceneLoader", Host.Show());
        Play.Do("wait 0.02");
        Assert.Equal("leaderboard", Play.Scene);
    }
}
