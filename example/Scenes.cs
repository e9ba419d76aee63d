/*
 * Makes each scene's objects in code when the engine asks for one by name. Build picks a builder.
 * The helpers create game objects with one component, images placed by pixel insets with blank
 * textures, and buttons that pair a click detector with an action script. Builders wire the
 * scripts to each other by assigning fields directly, so each reference is set before the engine
 * wakes the scene. Prefabs are made inactive, so the engine neither wakes nor runs them and Show
 * leaves them out, while spawners copy them. One gameplay builder serves both rounds, with a flag
 * choosing one ball or two and the matching menu layer.
 */
using UnityEngine;

/// <summary>
/// Builds the game's scenes in code, in the host's order. Prefabs are inactive objects that the
/// scripts copy; textures are blank placeholders named after what holds them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The host sets Engine.Scenes to this array, so a scene's position here is its
    /// Application.loadedLevel, and a name not listed here cannot be loaded.
    /// </summary>
    public static readonly string[] Names = { "splash", "main_menu_desk", "modal_editname", "leaderboard", "input_selection", "main_gameplay", "main_gameplay_desk" };

    public static void Build(string name)
    {
        switch (name)
        {
            case "splash": Add<SplashScreenRoutine>("SplashScreen"); break;
            case "main_menu_desk": MainMenu(); break;
            case "modal_editname": EditName(); break;
            // The leaderboard scene holds only a loading pair and a back button.
            case "leaderboard": Back(Loading()); break;
            case "input_selection": InputSelection(); break;
            // Any other name builds gameplay; only main_gameplay_desk gives the two-player versus
            // round.
            default: Gameplay(name == "main_gameplay_desk"); break;
        }
    }

    /// <summary>
    /// Each call makes a new game object holding the one component T, which is returned so the
    /// caller can set its fields.
    /// </summary>
    private static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    private static Texture2D Blank(string name) => new Texture2D { name = name };

    /// <summary>A GUI image at that place and size in screen pixels, from the bottom left.</summary>
    private static GUITexture Image(string name, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        GUITexture image = Add<GUITexture>(name);
        // A zero scale makes the screen size come from the inset alone, because GetScreenRect adds
        // localScale times the screen size to the inset's width and height.
        image.transform.localScale = Vector3.zero;
        image.pixelInset = new Rect(x, y, width, height);
        image.texture = Blank(name);
        return image;
    }

    private static GUIText Text(string name, string text = "")
    {
        GUIText label = Add<GUIText>(name);
        label.text = text;
        return label;
    }

    /// <summary>A GUI image that sends DoActionClick to the action T when it is clicked or tapped.</summary>
    private static T Button<T>(string name, float x, float y) where T : Component
    {
        // Every button is 160 by 60 pixels, and its DetectGUITextureClickJS sits beside the action
        // T on the same object.
        GameObject button = Image(name, x, y, 160, 60).gameObject;
        button.AddComponent<DetectGUITextureClickJS>();
        return button.AddComponent<T>();
    }

    private static GameObject Prefab(string name, string tag, params System.Type[] parts)
    {
        // Inactive from the start, so the engine does not wake it when the scene loads and the
        // per-frame calls skip it.
        GameObject prefab = new GameObject(name) { tag = tag, active = false };
        foreach (System.Type part in parts)
            prefab.AddComponent(part);
        return prefab;
    }

    /// <summary>
    /// Index 0 is the text and index 1 the backdrop, and every caller reads the pair by these
    /// positions. The 140 by 40 text at (570, 340) is centred on the 1280 by 720 backdrop, since
    /// 570 + 70 = 640 and 340 + 20 = 360.
    /// </summary>
    private static GUITexture[] Loading() => new[] { Image("LoadingText", 570, 340, 140, 40), Image("LoadingBg", 0, 0, 1280, 720) };

    private static void Back(GUITexture[] loading)
    {
        // Counting from the bottom left, the back button sits in the top left, from y 620 up to
        // 680 on a 720 pixel high screen.
        DoActionClickBack back = Button<DoActionClickBack>("BtnBack", 40, 620);
        back.guiLoadingText = loading[0];
        back.guiLoadingBg = loading[1];
    }

    private static void MainMenu()
    {
        // One loading pair is shared by the menu and all four buttons, so whichever of them starts
        // a load shows the same text and backdrop.
        GUITexture[] loading = Loading();
        // Only in the main menu does the loading text get a LoadingIndicator.
        loading[0].gameObject.AddComponent<LoadingIndicator>();
        main_menu_system menu = Add<main_menu_system>("MainMenu");
        menu.gameObject.AddComponent<ExitOnBackMainScreen>();
        menu.ButtonNames = new[] { "Play", "Versus", "Quit" };
        menu.NormalSkin = new GUISkin();
        menu.ClickedSkin = new GUISkin();
        menu.guiLoadingText = loading[0];
        menu.guiLoadingBg = loading[1];
        Add<main_menu_rotate_bg>("Background");
        Text("Title").gameObject.AddComponent<ChangeTitleColor>();
        GUIText highscore = Text("Highscore");
        // The highscore script is given the text on its own object to write into.
        highscore.gameObject.AddComponent<MainMenuShowHighscore>().txtHighscoreCaption = highscore;
        // The four buttons form a column at x 100, spaced 100 pixels apart from y 500 down to 200.
        DoActionClickPlay play = Button<DoActionClickPlay>("BtnPlay", 100, 500);
        play.guiLoadingText = loading[0];
        play.guiLoadingBg = loading[1];
        DoActionClickVersus versus = Button<DoActionClickVersus>("BtnVersus", 100, 400);
        versus.guiLoadingText = loading[0];
        versus.guiLoadingBg = loading[1];
        DoActionClickLeaderboard leaderboard = Button<DoActionClickLeaderboard>("BtnLeaderboard", 100, 300);
        leaderboard.guiLoadingText = loading[0];
        leaderboard.guiLoadingBg = loading[1];
        DoActionClickEditName editName = Button<DoActionClickEditName>("BtnEditName", 100, 200);
        editName.guiLoadingText = loading[0];
        editName.guiLoadingBg = loading[1];
        SceneLoader loader = Add<SceneLoader>("SceneLoader");
        loader.texture = Blank("texture");
        loader.bgTexture = Blank("bgTexture");
        // The lights object is a Rigidbody with gravity turned off, and it carries the move_lights
        // script.
        Rigidbody lights = Add<Rigidbody>("Lights");
        lights.useGravity = false;
        lights.gameObject.AddComponent<move_lights>();
    }

    private static void EditName()
    {
        GUITexture[] loading = Loading();
        // Centred on x 640 like the loading text, since 560 + 160 / 2 = 640.
        DoActionClickOkPlayerName ok = Button<DoActionClickOkPlayerName>("BtnOk", 560, 200);
        ok.guiLoadingText = loading[0];
        ok.guiLoadingBg = loading[1];
        EditPlayerName field = Add<EditPlayerName>("EditName");
        field.gameObject.AddComponent<ShowPlayerTextField>();
        field.BigFontStyle = new GUIStyle();
        // The field and its OK button hold references to each other, so both directions are set
        // here.
        field.buttonOk = ok.guiTexture;
        ok.editNameField = field;
        // The back button reuses this scene's loading pair instead of making another.
        Back(loading);
    }

    private static void InputSelection()
    {
        GUITexture[] loading = Loading();
        InputSelection selection = Add<InputSelection>("InputSelection");
        // Player 1's images sit at x 300 and player 2's at x 850, at matching heights, so the two
        // columns line up.
        selection._imgPlayer1 = Image("imgPlayer1", 300, 400, 128, 128);
        selection._imgPlayer2 = Image("imgPlayer2", 850, 400, 128, 128);
        selection._imgPlayerController1 = Image("imgPlayerController1", 300, 300, 128, 64);
        selection._imgPlayerController2 = Image("imgPlayerController2", 850, 300, 128, 64);
        selection._txtPlayer1ControllerDesc = Text("txtPlayer1ControllerDesc");
        selection._txtPlayer2ControllerDesc = Text("txtPlayer2ControllerDesc");
        selection._txtPress1 = Text("txtPress1");
        selection._txtPress2 = Text("txtPress2");
        selection._imgPress1 = Image("imgPress1", 300, 250, 128, 40);
        selection._imgPress2 = Image("imgPress2", 850, 250, 128, 40);
        selection.imgPlayerOn = Blank("imgPlayerOn");
        selection.imgPlayerOff = Blank("imgPlayerOff");
        selection.imgGamepad = Blank("imgGamepad");
        selection.imgKeyboard = Blank("imgKeyboard");
        selection.imgNexusRemote = Blank("imgNexusRemote");
        DoActionClickPlayDesk play = Button<DoActionClickPlayDesk>("BtnPlay", 560, 100);
        // Chained assignment gives the play button and the selection the same loading text and
        // backdrop.
        play.guiLoadingText = selection.guiLoadingText = loading[0];
        play.guiLoadingBg = selection.guiLoadingBg = loading[1];
        // The play button and the selection hold references to each other.
        play.inputSelection = selection;
        selection._imgPlayButton = play.guiTexture;
        selection._imgPlayButtonScript = play;
    }

    /// <summary>Both rounds: survival with the touch layer, or versus with two balls and the controller menu.</summary>
    private static void Gameplay(bool versus)
    {
        GameManagement game = Add<GameManagement>("GameManagement");
        // In survival the one ball gets player id -1 and starts at x 0; in versus the two balls
        // get ids 1 and 2 and start at x 3 and -3.
        GameObject ball1 = Ball("Ball1", versus ? 1 : -1, versus ? 3 : 0, game);
        // Survival has no second ball, so every player2Object set below is null.
        GameObject ball2 = versus ? Ball("Ball2", 2, -3, game) : null;
        game.numberOfPlayers = versus ? 2 : 1;
        game.player1Object = ball1;
        game.player2Object = ball2;
        game.guiSurvivalTime = Text("SurvivalTime");
        game.guiLevelNumber = Text("LevelNumber");
        game.guiChallengeDesc = Text("ChallengeDesc");

        CreateArena arena = Add<CreateArena>("Arena");
        // Only the arena cubes are tagged, and only the floor cubes get DecayReceive; every other
        // prefab here is Untagged.
        arena.floorBoxPrefab = Prefab("FloorCube", "ArenaFloorCube", typeof(Collider), typeof(Renderer), typeof(DecayReceive));
        arena.wallBoxPrefab = Prefab("WallCube", "ArenaWallCube", typeof(Collider), typeof(Renderer));

        // One shadow prefab is shared by the stalker, snow launcher, bomb and angry-ball spawners.
        GameObject shadow = Prefab("Shadow", "Untagged", typeof(shadowfollow));
        GameObject splatter = Prefab("Splatter", "Untagged", typeof(ParticleSystem));
        GameObject snowball = Prefab("Snowball", "Untagged", typeof(Rigidbody), typeof(Collider), typeof(SplatterOnCollision), typeof(SnowObjShrink), typeof(DestroyOnFall));
        // Snowballs and bombs copy the same splatter particles prefab.
        snowball.GetComponent<SplatterOnCollision>().splatterParticles = splatter;
        GameObject bomb = Prefab("Bomb", "Untagged", typeof(Rigidbody), typeof(Collider), typeof(Renderer), typeof(BombTimer));
        bomb.GetComponent<BombTimer>().splatterParticles = splatter;
        GameObject shroom = Prefab("Shroom", "Untagged", typeof(Rigidbody), typeof(Collider), typeof(Renderer), typeof(AudioSource), typeof(PinballShroomHead), typeof(PinballShroomBase), typeof(DestroyOnFall));
        // The shroom's base object is the shroom itself, since its head and base scripts are on
        // one object.
        shroom.GetComponent<PinballShroomHead>().shroomBaseObject = shroom;

        StalkerSpawn stalkers = Add<StalkerSpawn>("StalkerSpawn");
        stalkers.decayPrefab = Prefab("Stalker", "Untagged", typeof(Rigidbody), typeof(Collider), typeof(Stalking));
        stalkers.bombShadowPrefab = shadow;
        stalkers.player1Object = ball1;
        stalkers.player2Object = ball2;
        stalkers.gameManagement = game;
        SnowManager snow = Add<SnowManager>("SnowManager");
        snow.gameManagement = game;
        GameObject[] launchers = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            SnowLaunch launcher = Add<SnowLaunch>("SnowLauncher" + (i + 1));
            // Launchers sit 12 units up at four corners: i 0 at (8, 12, 6), i 1 at (-8, 12, 6), i
            // 2 at (8, 12, -6) and i 3 at (-8, 12, -6).
            launcher.transform.position = new Vector3(i % 2 == 0 ? 8 : -8, 12, i < 2 ? 6 : -6);
            launcher.snowObjPrefab = snowball;
            launcher.bombShadowPrefab = shadow;
            launcher.player1Object = ball1;
            launcher.player2Object = ball2;
            launcher.gameManagement = game;
            launchers[i] = launcher.gameObject;
        }
        // The SnowManager gets the launchers in the order they were made.
        snow.snowLauncher1 = launchers[0];
        snow.snowLauncher2 = launchers[1];
        snow.snowLauncher3 = launchers[2];
        snow.snowLauncher4 = launchers[3];
        BombSpawn bombs = Add<BombSpawn>("BombSpawn");
        bombs.bombPrefab = bomb;
        bombs.bombShadowPrefab = shadow;
        bombs.gameManagement = game;
        DecaySpawn decay = Add<DecaySpawn>("DecaySpawn");
        decay.decayPrefab = Prefab("Candy", "Untagged", typeof(Rigidbody), typeof(Collider), typeof(DecayGive));
        decay.gameManagement = game;
        AngryBallSpawn angry = Add<AngryBallSpawn>("AngryBallSpawn");
        // Angry balls carry the same Stalking script as stalkers but come from their own spawner.
        angry.decayPrefab = Prefab("AngryBall", "Untagged", typeof(Rigidbody), typeof(Collider), typeof(Stalking));
        angry.bombShadowPrefab = shadow;
        angry.player1Object = ball1;
        angry.player2Object = ball2;
        angry.gameManagement = game;
        PinballSpawn pinball = Add<PinballSpawn>("PinballSpawn");
        // The pinball spawner copies the shroom prefab built above.
        pinball.decayPrefab = shroom;
        pinball.gameManagement = game;

        Camera camera = Add<Camera>("Main Camera");
        camera.transform.position = new Vector3(0, 12, 12);
        // Versus follows both balls; survival follows only ball 1.
        if (versus)
        {
            CameraFollowTwoPlayers follow = camera.gameObject.AddComponent<CameraFollowTwoPlayers>();
            follow.player1Obj = ball1.transform;
            follow.player2Obj = ball2.transform;
        }
        else
            camera.gameObject.AddComponent<CameraFollow>().objectToFollow = ball1.transform;

        GUITexture[] loading = Loading();
        in_game_menu_system menu = Add<in_game_menu_system>("InGameMenu");
        menu.gameManagementInst = game;
        menu.txtFinalScoreValue = Text("txtFinalScoreValue");
        menu.imgBgFinalScoreValue = Image("imgBgFinalScoreValue", 440, 500, 400, 80);
        menu.txtHighscoreCaption = Text("txtHighscoreCaption");
        menu.txtHighscoreCaptionValue = Text("txtHighscoreCaptionValue");
        // The pause text is the only text given content when the scene is built.
        menu.txtPaused = Text("txtPaused", "Paused");
        menu.NormalSkin = new GUISkin();
        menu.ClickedSkin = new GUISkin();
        menu.guiLoadingText = loading[0];
        menu.guiLoadingBg = loading[1];
        game.inGameMenuSystem = menu;
        Add<ToggleVisibilityPlatform>("Platform");
        // Only one of the two layers is built: the controller menu for versus, the touch layer for
        // survival.
        if (versus)
            ControllerMenu(game, menu);
        else
            TouchLayer(game, menu, ball1);
    }

    private static GameObject Ball(string name, int playerId, float x, GameManagement game)
    {
        keymanager keys = Add<keymanager>(name);
        keys.playerId = playerId;
        keys.gameManagementInst = game;
        // Each ball gets a Rigidbody and a Collider and starts 2 units up.
        keys.gameObject.AddComponent<Rigidbody>();
        keys.gameObject.AddComponent<Collider>();
        keys.transform.position = new Vector3(x, 2, 0);
        return keys.gameObject;
    }

    /// <summary>The touch pause overlay, sharing the key menu's texts, and the touch joystick.</summary>
    private static void TouchLayer(GameManagement game, in_game_menu_system menu, GameObject ball)
    {
        InGameMenuManager touch = Add<InGameMenuManager>("TouchMenu");
        touch.gameManagementInst = game;
        // These texts are the key menu's own objects, so both menus write into the same GUIText.
        touch.txtFinalScoreValue = menu.txtFinalScoreValue;
        touch.imgBgFinalScoreValue = menu.imgBgFinalScoreValue;
        touch.txtHighscoreCaption = menu.txtHighscoreCaption;
        touch.txtHighscoreCaptionValue = menu.txtHighscoreCaptionValue;
        touch.txtPaused = menu.txtPaused;
        touch.bgYesNo = Image("bgYesNo", 340, 140, 600, 120);
        touch.bgEndGame = Image("bgEndGame", 0, 0, 1280, 720);
        touch.txtYesNo = Text("txtYesNo");
        touch.bgTut = Image("bgTut", 0, 0, 1280, 720);
        touch.txtTutMove = Text("txtTutMove");
        touch.txtTutJump = Text("txtTutJump");
        touch.txtTutWitty = Text("txtTutWitty");
        // Each button's action gets the touch manager, and the manager gets back each button's
        // image except the pause button's.
        Button<DoActionClickPause>("BtnPause", 1180, 640).inGameMenuManager = touch;
        DoActionClickResume resume = Button<DoActionClickResume>("BtnResume", 560, 440);
        resume.inGameMenuManager = touch;
        touch.btnResume = resume.guiTexture;
        DoActionClickRestart restart = Button<DoActionClickRestart>("BtnRestart", 560, 360);
        restart.inGameMenuManager = touch;
        touch.btnRestart = restart.guiTexture;
        DoActionClickExit exit = Button<DoActionClickExit>("BtnExit", 560, 280);
        exit.inGameMenuManager = touch;
        touch.btnExit = exit.guiTexture;
        // OK and Cancel sit side by side within the yes/no backdrop: 460 to 620 and 660 to 820
        // inside its span of 340 to 940.
        DoActionClickOK ok = Button<DoActionClickOK>("BtnOk", 460, 160);
        ok.inGameMenuManager = touch;
        touch.btnOk = ok.guiTexture;
        DoActionClickCancel cancel = Button<DoActionClickCancel>("BtnCancel", 660, 160);
        cancel.inGameMenuManager = touch;
        touch.btnCancel = cancel.guiTexture;

        JoystickManager joystick = Add<JoystickManager>("Joystick");
        joystick.gameManagementInst = game;
        joystick.inGameMenuManager = touch;
        // The joystick images get no inset, so they start at zero size.
        joystick.joystickFinger = Image("JoystickFinger");
        joystick.joystickCenter = Image("JoystickCenter");
        joystick.jumpButton = Image("JumpButton");
        joystick.playerGameObject = ball;
    }

    /// <summary>The controller menu, with its own plain images, passing pause to the key menu.</summary>
    private static void ControllerMenu(GameManagement game, in_game_menu_system menu)
    {
        InGameMenuManagerOUYA controller = Add<InGameMenuManagerOUYA>("OuyaMenu");
        controller.gameManagementInst = game;
        controller.inGameMenuSystem = menu;
        controller.txtFinalScoreValue = menu.txtFinalScoreValue;
        controller.txtHighscoreCaption = menu.txtHighscoreCaption;
        controller.txtHighscoreCaptionValue = menu.txtHighscoreCaptionValue;
        controller.txtPaused = menu.txtPaused;
        controller.txtYesNo = Text("txtYesNo");
        // The controller menu's images are its own and have zero size; its final-score backdrop
        // starts disabled, so Show does not list it.
        controller.imgBgFinalScoreValue = Image("OuyaBgFinalScoreValue");
        controller.imgBgFinalScoreValue.enabled = false;
        controller.btnRestart = Image("OuyaBtnRestart");
        controller.btnResume = Image("OuyaBtnResume");
        controller.bgYesNo = Image("OuyaBgYesNo");
        controller.bgEndGame = Image("OuyaBgEndGame");
        controller.btnOk = Image("OuyaBtnOk");
        controller.btnCancel = Image("OuyaBtnCancel");
        controller.btnExit = Image("OuyaBtnExit");
    }
}
