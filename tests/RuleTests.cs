/*
 * Checks single rules by reaching into scene objects: it sets public fields such as
 * currentChallenge, timers and progress values, moves balls below the arena, or instantiates
 * prefabs at chosen tiles, then runs a few frames and asserts on positions, velocities, texts and
 * stored preferences. Most tests call Play.Calm first, so regular challenges spawn nothing that
 * could disturb the measured object. Destroyed objects are tested with == null, because a
 * destroyed engine object compares equal to null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void MainMenuQuitsOnQuitAndOnEscapeAndPlaysOnPlay()
    {
        // Fire1 on the first focused entry starts survival; up once reaches Quit, and both Quit
        // and Escape set Engine.quit.
        Play.Start("main_menu_desk");
        Play.Do("button Fire1", "wait 0.02");
        Assert.Equal("main_gameplay", Play.Scene);
        Play.Start("main_menu_desk");
        Play.Do("axis Vertical 1", "axis Vertical 0", "button Fire1");
        Assert.True(Engine.quit);
        Play.Start("main_menu_desk");
        Play.Do("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AfterTheSixthChallengeTheLevelRisesAndTheOrderIsShuffledAgain()
    {
        Play.Start("main_gameplay");
        GameManagement game = Play.Find<GameManagement>("GameManagement");
        // Setting the sixth challenge with an elapsed timer forces the switch on the next frame:
        // the challenge wraps to 1 and the level rises to 2.
        game.currentChallenge = 6;
        game.timerForNextChallenge = 0;
        Play.Do("wait 0.02");
        Assert.Equal(1, game.currentChallenge);
        Assert.Equal("Level 2", Play.Find<GUIText>("LevelNumber").text);
        int[] order = Enumerable.Range(0, 6).Select(i => (int)game.challengeOrderArray[i]).ToArray();
        // Sorting proves the new order is a permutation of 1 to 6.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, order.OrderBy(n => n));
        Behaviour[] spawners = { Play.Find<StalkerSpawn>("StalkerSpawn"), Play.Find<SnowManager>("SnowManager"), Play.Find<BombSpawn>("BombSpawn"), Play.Find<DecaySpawn>("DecaySpawn"), Play.Find<AngryBallSpawn>("AngryBallSpawn"), Play.Find<PinballSpawn>("PinballSpawn") };
        string[] descriptions = { "Annoying Oranges", "Bad Xmas Family Party", "Hindenburg Shower", "Whisky Tooth Decay", "Angry Creditors", "Pinball Shroom Infestation" };
        // The slot holding challenge 1 is the one running; for example, an order starting 3, 1
        // makes slot 1 current, so only SnowManager is enabled and the text reads Bad Xmas Family
        // Party.
        int running = System.Array.IndexOf(order, 1);
        Assert.Equal(new[] { running }, Enumerable.Range(0, 6).Where(i => spawners[i].enabled));
        Assert.Equal(descriptions[running], Play.Find<GUIText>("ChallengeDesc").text);
    }

    [Fact]
    public void HazardsTakeTurnsAtThePlayers()
    {
        Play.Start("main_gameplay_desk");
        GameManagement game = Play.Find<GameManagement>("GameManagement");
        // The target alternates between the two players: from 1 it gives 2, then 1 again.
        game.playerCalamityTarget = 1;
        Assert.Equal(2, game.PlayerCalamityTargetIncrease());
        Assert.Equal(1, game.PlayerCalamityTargetIncrease());
    }

    [Fact]
    public void InVersusOnlyTheFirstFallCounts()
    {
        Play.Start("main_gameplay_desk");
        // Ball1 falls a frame before Ball2, and the result names player 2, so the later fall is
        // ignored.
        GameObject.Find("Ball1").transform.position = new Vector3(0, -11, 0);
        Play.Do("wait 0.02");
        GameObject.Find("Ball2").transform.position = new Vector3(0, -11, 0);
        Play.Do("wait 0.02");
        Assert.Contains("text txtFinalScoreValue: \"Player 2 wins!\"", Host.Show());
    }

    [Fact]
    public void SpawnersTakeOnlyAFreeFloorTile()
    {
        Play.Start("main_gameplay");
        Play.Calm();
        BombSpawn spawner = Play.Find<BombSpawn>("BombSpawn");
        // A tile centre such as (2.5, 1) is accepted; x 6.5 lies past the floor, and (0, 0) is
        // refused too.
        Assert.True(spawner.CheckIfThereIsFloorBelow(new Vector3(2.5f, 10, 1)));
        Assert.False(spawner.CheckIfThereIsFloorBelow(new Vector3(6.5f, 10, 1)));
        Assert.False(spawner.CheckIfThereIsFloorBelow(new Vector3(0, 10, 0)));
    }

    [Fact]
    public void ADecayedTileFallsAway()
    {
        Play.Start("main_gameplay");
        Play.Calm();
        GameObject tile = Engine.Objects.First(o => o.name == "FloorCube(Clone)" && o.transform.position.x == 2.5f && o.transform.position.z == 0);
        // Decay is placed on the tile at (2.5, 0) with its progress set just below 1, so the tile
        // gains a rigidbody within 0.1 s and is gone within 3 s.
        Object.Instantiate(Play.Find<DecaySpawn>("DecaySpawn").decayPrefab, new Vector3(2.5f, 2, 0), Quaternion.identity);
        tile.GetComponent<DecayReceive>().decayProgression = 0.9999f;
        Play.Do("wait 0.1");
        Assert.NotNull(tile.rigidbody);
        Play.Do("wait 3");
        Assert.True(tile == null);
    }

    [Fact]
    public void AnExplodingBombPushesBodiesAway()
    {
        Play.Start("main_gameplay");
        Play.Calm();
        GameObject bomb = (GameObject)Object.Instantiate(Play.Find<BombSpawn>("BombSpawn").bombPrefab, new Vector3(1.5f, 2, 0), Quaternion.identity);
        // The timer is set just short of its end, so the bomb explodes within 0.1 s, leaves a
        // splatter and pushes the ball towards negative x.
        bomb.GetComponent<BombTimer>().timerProgression = 0.99999f;
        Play.Do("wait 0.1");
        Assert.True(bomb == null);
        Assert.NotNull(GameObject.Find("Splatter(Clone)"));
        Assert.True(Play.Find<Rigidbody>("Ball1").velocity.x < 0);
    }

    [Fact]
    public void StalkersRollAtThePlayer()
    {
        Play.Start("main_gameplay");
        Play.Challenge(Play.Calm(), 0);
        Play.Until(() => GameObject.Find("Stalker(Clone)") != null, 15);
        Play.Do("wait 1.3");
        Vector3 toBall = Play.Position("Ball1") - Play.Position("Stalker(Clone)");
        Vector3 rolling = Play.Find<Rigidbody>("Stalker(Clone)").velocity;
        // Only the horizontal dot product of velocity and direction to the ball is tested, and it
        // must exceed 1, so the stalker is rolling towards the ball.
        Assert.True(rolling.x * toBall.x + rolling.z * toBall.z > 1);
    }

    [Fact]
    public void SnowIsThrownAtThePlayerAndSplattersAndShrinks()
    {
        Play.Start("main_gameplay");
        Play.Challenge(Play.Calm(), 1);
        Play.Do("wait 5");
        // Snowballs are collected before one more frame runs, and the assertions are made on that
        // collected set.
        GameObject[] snow = Engine.Objects.Where(o => o.name == "Snowball(Clone)").ToArray();
        Play.Do("wait 0.02");
        Assert.NotEmpty(snow);
        // At least one snowball has lost lives near the ball, and every snowball has shrunk below
        // scale 1.
        Assert.Contains(snow, s => s.GetComponent<SplatterOnCollision>().numberOfLifes < 10 && (s.transform.position - Play.Position("Ball1")).magnitude < 2);
        Assert.All(snow, s => Assert.True(s.transform.localScale.x < 1));
    }

    [Fact]
    public void ASnowballThatFallsOffTheArenaIsRemovedHalfASecondLater()
    {
        Play.Start("main_gameplay");
        Play.Calm();
        GameObject prefab = Play.Find<SnowManager>("SnowManager").snowLauncher1.GetComponent<SnowLaunch>().snowObjPrefab;
        // Placed far below the arena; it still exists after 0.3 s and is gone after 0.6 s.
        GameObject snowball = (GameObject)Object.Instantiate(prefab, new Vector3(20, -12, 0), Quaternion.identity);
        Play.Do("wait 0.3");
        Assert.True(snowball != null);
        Play.Do("wait 0.3");
        Assert.True(snowball == null);
    }

    [Fact]
    public void ShroomsDieOnTheFloorAndPushBallsAway()
    {
        Play.Start("main_gameplay");
        Play.Challenge(Play.Calm(), 5);
        Play.Until(() => GameObject.Find("Shroom(Clone)") != null, 15);
        GameObject fallen = GameObject.Find("Shroom(Clone)");
        Play.Do("wait 2");
        Assert.True(fallen.GetComponent<PinballShroomHead>().dying);
        // The prefab is placed up and to the right of the ball, so the push drives the ball
        // towards negative x.
        Object.Instantiate(Play.Find<PinballSpawn>("PinballSpawn").decayPrefab, new Vector3(0.6f, 4, 0), Quaternion.identity);
        Play.Do("wait 1");
        Assert.True(Play.Find<Rigidbody>("Ball1").velocity.x < 0);
    }

    [Fact]
    public void TheBallJumpsTwiceUntilItTouchesSomethingAgain()
    {
        Play.Start("main_gameplay");
        Play.Calm();
        // Three presses in one frame still give an upward speed between 10 and 13; after landing,
        // one press jumps again.
        Play.Do("button Fire1", "button Fire1", "button Fire1", "wait 0.02");
        float rising = Play.Find<Rigidbody>("Ball1").velocity.y;
        Assert.InRange(rising, 10, 13);
        Play.Do("wait 3", "button Fire1", "wait 0.1");
        Assert.True(Play.Position("Ball1").y > 2.3f);
    }

    [Fact]
    public void TheTouchJoystickWaitsForItsWarmUpThenSteersFromAClampedCentreAndJumps()
    {
        Play.Start("main_gameplay");
        Play.Calm();
        // A touch right after the start does not jump, because the touch joystick is still warming
        // up.
        Play.Do("touch 1000 200 Began", "wait 0.1");
        Assert.Equal(2f, Play.Position("Ball1").y);
        Play.Do("touch 300 300 Began", "wait 1", "touch 300 300 Stationary");
        Assert.Equal(300f, Play.Find<JoystickManager>("Joystick").centerCoordiantes.x, 3);
        // A touch at (40, 40) puts the centre at (135, 135) on both axes.
        Play.Do("touch 300 300 Ended", "touch 40 40 Began");
        Vector2 centre = Play.Find<JoystickManager>("Joystick").centerCoordiantes;
        Assert.Equal(135f, centre.x, 3);
        Assert.Equal(135f, centre.y, 3);
        // Moving 105 units right of the centre steers the ball to negative x, as the keyboard axis
        // does.
        Play.Do("touch 240 135 Moved", "touch 240 135 Moved", "touch 240 135 Moved", "touch 240 135 Ended", "wait 0.5");
        Assert.True(Play.Position("Ball1").x < -0.1f);
        Play.Do("touch 1000 200 Began", "wait 0.1");
        Assert.True(Play.Position("Ball1").y > 2.3f);
        // A touch near the far corner pauses the game.
        Play.Do("touch 1275 715 Began");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ARemoteOrUnnamedJoystickSteersWithTheKeyboard()
    {
        Play.Start("input_selection");
        // Three pads, the last with an empty name; buttons of the second and third claim players 1
        // and 2, and both show the second pad's name.
        Play.Do("joysticks Pad,Nexus Remote,", "key Joystick2Button0", "key Joystick3Button0");
        string screen = Host.Show();
        Assert.Contains("text txtPlayer1ControllerDesc: \"Nexus Remote\"", screen);
        Assert.Contains("text txtPlayer2ControllerDesc: \"Nexus Remote\"", screen);
        // The joystick axis leaves Ball1 at x 3; only the keyboard axis moves both balls.
        Play.Do("button Fire3", "wait 0.1", "axis HorizontalJoy2 1", "wait 0.5");
        Assert.Equal(3f, Play.Position("Ball1").x);
        Play.Do("axis HorizontalKeyboard 1", "wait 0.5");
        Assert.True(Play.Position("Ball1").x < 3 && Play.Position("Ball2").x < -3);
    }

    [Fact]
    public void ControllerSelectionReleasesAPressedAgainControllerAndPlaysOnlyWithBoth()
    {
        Play.Start("input_selection");
        // Pressing Space again releases the keyboard, so joystick 2 holds player 1 and player 2 is
        // unset (-1).
        Play.Do("joysticks A,B", "key Space", "key Space", "key Joystick2Button0");
        InputSelection selection = Play.Find<InputSelection>("InputSelection");
        Assert.Equal(InputManagerCustom.JOY2, selection.GetPlayerController(1));
        Assert.Equal(-1, selection.GetPlayerController(2));
        // With one player set, neither BtnPlay nor Jump leaves the selection screen.
        Play.Do("click BtnPlay", "button Jump", "wait 0.02");
        Assert.Equal("input_selection", Play.Scene);
        Play.Do("key Space", "click BtnPlay", "wait 0.02");
        Assert.Equal("main_gameplay_desk", Play.Scene);
        Play.Start("input_selection");
        // Fire2 backs out to the desk menu.
        Play.Do("button Fire2", "wait 0.02");
        Assert.Equal("main_menu_desk", Play.Scene);
    }

    [Fact]
    public void PauseMenuWrapsItsSelectionAndKeepsItsGroupOnAnUnknownOne()
    {
        Play.Start("main_gameplay");
        // Up from Resume wraps to Exit.
        Play.Do("key Escape", "axis Vertical 1", "axis Vertical 0");
        Assert.Contains("control \"Exit\" (focused)", Host.Show());
        in_game_menu_system menu = Play.Find<in_game_menu_system>("InGameMenu");
        // An unknown group name leaves the group index at 0 and the title unchanged.
        menu.ChangeMenuGroup("missing");
        Assert.Equal(0, menu.menuGroupIndex);
        Assert.Equal("Paused", Play.Find<GUIText>("txtPaused").text);
    }

    [Fact]
    public void PauseMenuAsksBeforeRestartingOrExiting()
    {
        Play.Start("main_gameplay");
        // Fire2 also pauses; choosing Restart first asks, with No focused.
        Play.Do("button Fire2", "axis Vertical -1", "axis Vertical 0", "button Fire1");
        Assert.Contains("text txtPaused: \"Restart game?\"", Host.Show());
        Assert.Contains("control \"No\" (focused)", Host.Show());
        Play.Do("button Fire1", "axis Vertical -1", "axis Vertical 0", "button Fire1");
        Assert.Contains("text txtPaused: \"Exit to main menu?\"", Host.Show());
        // Answering No returns to the plain pause menu.
        Play.Do("button Fire1");
        Assert.Contains("text txtPaused: \"Paused\"", Host.Show());
        Play.Do("button Fire1", "axis Vertical 1", "axis Vertical 0", "button Fire1", "wait 0.02");
        Assert.Equal("main_menu_desk", Play.Scene);
        // Leaving through the menu resets the time scale to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RestartReloadsTheRoundFromThePauseAndTheEndMenusAndExitLeavesIt()
    {
        Play.Start("main_gameplay");
        GameManagement first = Play.Find<GameManagement>("GameManagement");
        // Yes on the restart question reloads the round, so the old GameManagement is destroyed, a
        // new one exists and time runs again.
        Play.Do("key Escape", "axis Vertical -1", "axis Vertical 0", "button Fire1", "axis Vertical 1", "axis Vertical 0", "button Fire1", "wait 0.02");
        GameManagement second = Play.Find<GameManagement>("GameManagement");
        Assert.True(first == null && second != null);
        Assert.Equal(1f, Time.timeScale);
        // After a fall, Fire1 on the end menu restarts; down, then Fire1, exits.
        Play.Do("axis Horizontal 1", "wait 6", "button Fire1", "wait 0.02");
        Assert.True(second == null && Play.Find<GameManagement>("GameManagement") != null);
        Play.Do("wait 6", "axis Vertical -1", "axis Vertical 0", "button Fire1", "wait 0.02");
        Assert.Equal("main_menu_desk", Play.Scene);
    }

    [Fact]
    public void TouchOverlayAsksOneThingAtATimeAndIgnoresInputWhileLoading()
    {
        Play.Start("main_gameplay");
        // While the restart question is open, the exit press is ignored.
        Play.Do("click BtnPause", "click BtnRestart", "click BtnExit");
        Assert.Contains("text txtYesNo: \"Restart?\"", Host.Show());
        Play.Do("click BtnCancel");
        Assert.DoesNotContain("txtYesNo:", Host.Show());
        Play.Do("click BtnExit", "click BtnOk");
        // Once exit is confirmed, Resume no longer restarts play, because the scene is loading.
        Play.Find<InGameMenuManager>("TouchMenu").Resume();
        Assert.False(Play.Find<GameManagement>("GameManagement").isGameRunning);
        Play.Do("wait 0.02");
        Assert.Equal("main_menu_desk", Play.Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OkSavesTheNameWithoutTabsOrBreaksAndRefusesAnEmptyOne()
    {
        Play.Start("modal_editname");
        // An empty name is refused, and the Ok button stays dimmed at alpha 0.2.
        Play.Do("click BtnOk", "wait 0.02");
        Assert.Equal("modal_editname", Play.Scene);
        Assert.Equal(0.2f, Play.Find<GUITexture>("BtnOk").color.a);
        // The tab, carriage return and line break are stripped, so the typed text is saved as Ann.
        Play.Do("type A\tn\r\nn", "click BtnOk");
        Assert.Equal("Ann", Preferences.getPlayerName());
    }

    [Fact]
    public void ATiedTimeKeepsTheOldBest()
    {
        Play.Start("main_gameplay");
        Preferences.setCurrentHighscore(5f);
        // A time equal to the stored best of 5 s is not a new best: the plain caption shows, and
        // the stored value stays 5.
        Play.Find<GameManagement>("GameManagement").survivalTime = 5f;
        GameObject.Find("Ball1").transform.position = new Vector3(0, -11, 0);
        Play.Do("wait 0.02");
        string screen = Host.Show();
        Assert.Contains("text txtHighscoreCaption: \"Your Survival Time:\"", screen);
        Assert.Contains("text txtHighscoreCaptionValue: \"Highscore:             00:05.00\"", screen);
        Assert.Equal(5f, Preferences.getCurrentHighscore());
    }
}
