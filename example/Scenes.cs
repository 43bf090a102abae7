// The four scenes (what Unity's scene files held): every script of src/ placed and wired as its
// fields and callers need. Art and sound are blank placeholders; names are the ones the scripts and
// the commands look up.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Profile = ProfileSetup.Profile;

/// <summary>
/// Builds every level by hand from code: each builder creates objects, adds components and fills
/// the fields those components read.
/// </summary>
public static class Scenes
{
    /// <summary>GeneralGameScript.demoMode of this build.</summary>
    public static bool demo;

    /// <summary>The uGUI click handlers the scenes wire, by object.</summary>
    public static readonly Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();

    /// <summary>
    /// Level indices 0 to 3 map to the builders that Application.LoadLevel triggers; Host registers
    /// these before loading level 0.
    /// </summary>
    public static void Register()
    {
        Engine.Register(0, boot_);
        Engine.Register(1, splash_);
        Engine.Register(2, menu_);
        Engine.Register(3, match_);
    }

    private static GameObject obj_(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        // A null parent leaves the object at the root; x and y are local to the parent, and z is
        // always 0.
        g.transform.parent = parent ? parent.transform : null;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    private static GameObject tagged_(string tag)
    {
        // The name drops the spaces ("Game Session Configuration" becomes
        // "GameSessionConfiguration"), while lookups such as FindWithTag use the spaced tag.
        GameObject g = obj_(tag.Replace(" ", ""));
        g.tag = tag;
        return g;
    }

    private static Sprite sprite_(string name, float width = 100, float height = 100) { return new Sprite(name, width, height); }

    private static GameObject drawn_(string name, float x, float y, GameObject parent = null, float width = 100, float height = 100)
    {
        GameObject g = obj_(name, x, y, parent);
        g.AddComponent<SpriteRenderer>().sprite = sprite_(name, width, height);
        return g;
    }

    /// <summary>
    /// Straight line from (0,0) to (1,1).
    /// </summary>
    private static AnimationCurve curve_() { return new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)); }

    // Only the main camera hears.
    private static Camera camera_(string name = "MainCamera")
    {
        GameObject g = obj_(name);
        // z -10 puts the camera in front of the sprites, which all sit at z 0.
        g.transform.localPosition = new Vector3(0, 0, -10);
        // A camera given any other name, such as BackgroundCamera, gets no AudioListener.
        if ("MainCamera" == name) g.AddComponent<AudioListener>();
        return g.AddComponent<Camera>();
    }

    private static T button_<T>(string name, float x, float y, Camera camera, GameObject parent = null) where T : UIButton, new()
    {
        // Sprite buttons are drawn 150 by 100 and map screen points through the given camera.
        T b = drawn_(name, x, y, parent, 150, 100).AddComponent<T>();
        b.renderCamera = camera;
        return b;
    }

    /// <summary>
    /// Registering a second handler for the same object replaces the first; Host.tap_ calls the
    /// handler directly.
    /// </summary>
    private static void click_(GameObject g, Action handler) { clicks[g] = handler; }

    // Level 0: the objects that live through every later level.
    private static void boot_()
    {
        GeneralGameScript general = tagged_("General Game Script").AddComponent<GeneralGameScript>();
        general.demoMode = demo;
        general.backgroundMusic = new AudioClip("background music");
        // One Savedata instance is shared by GameSessionConfiguration and ProfileSetup.
        Savedata savedata = tagged_("Savedata").AddComponent<Savedata>();
        tagged_("Game Session Configuration").AddComponent<GameSessionConfiguration>().savedata = savedata;
        ProfileSetup setup = tagged_("Profile Setup").AddComponent<ProfileSetup>();
        setup.savedata = savedata;
        // Five profiles; only Classic and Squash are marked available in the demo.
        setup.profiles = new[]
        {
            profile_("Classic", Profile.Ball.football, Profile.Planet.Earth, Profile.Head.on, Profile.Movement.normal, Profile.Side.normal, true),
            profile_("Squash", Profile.Ball.tennis, Profile.Planet.Ice, Profile.Head.on, Profile.Movement.acrobatic, Profile.Side.mirrored, true),
            profile_("Beach", Profile.Ball.beachball, Profile.Planet.Moon, Profile.Head.on, Profile.Movement.normal, Profile.Side.normal, false),
            profile_("Steel", Profile.Ball.steel, Profile.Planet.Earth, Profile.Head.on, Profile.Movement.acrobatic, Profile.Side.normal, false),
            profile_("Zombie", Profile.Ball.zombieHead, Profile.Planet.Earth, Profile.Head.off, Profile.Movement.normal, Profile.Side.mirrored, false),
        };
        // Four teams, with logo widths of 256, 200, 300 and 180; Reds and Blues are available in
        // the demo.
        tagged_("Team Config").AddComponent<TeamConfig>().teams = new[]
        {
            team_("Reds", 256, true), team_("Blues", 200, true), team_("Greens", 300, false), team_("Golds", 180, false),
        };
        GameObject sound = obj_("SoundController");
        // Two slots, each a child of the controller with its own AudioSource.
        sound.AddComponent<SoundController>().soundSlots_ = new[] { slot_("BallSlot", sound), slot_("UISlot", sound) };
        GameObject music = obj_("MusicController");
        // The music source sits on the controller's own object.
        music.AddComponent<MusicController>().backgroundMusicSource_ = music.AddComponent<AudioSource>();
        obj_("AndroidBackButton").AddComponent<AndroidBackButton>();
    }

    private static Profile profile_(string name, Profile.Ball ball, Profile.Planet planet, Profile.Head head, Profile.Movement movement, Profile.Side side, bool inDemo)
    {
        // The icon sprite is named after the profile, e.g. "Classic icon".
        return new Profile { name = name, icon = sprite_(name + " icon"), ball = ball, planet = planet, head = head, movement = movement, side = side, availableInDemo = inDemo };
    }

    private static TeamConfig.Team team_(string name, float logoWidth, bool inDemo)
    {
        // Every body part gets its own sprite named after the team, e.g. "Reds left foot", and
        // there are two heads per team.
        return new TeamConfig.Team
        {
            name = name, logo = sprite_(name + " logo", logoWidth, 100), heads = new[] { sprite_(name + " head 1"), sprite_(name + " head 2") },
            body = sprite_(name + " body"), leftHand = sprite_(name + " left hand"), rightHand = sprite_(name + " right hand"),
            leftFoot = sprite_(name + " left foot"), rightFoot = sprite_(name + " right foot"), availableInDemo = inDemo,
        };
    }

    private static SoundSlot slot_(string name, GameObject parent)
    {
        GameObject g = obj_(name, 0, 0, parent);
        SoundSlot slot = g.AddComponent<SoundSlot>();
        slot.source_ = g.AddComponent<AudioSource>();
        return slot;
    }

    // Level 1: two logos, then the menu or, on a first run, the tutorial match.
    private static void splash_()
    {
        // Both logos are drawn 400 by 200 at the centre.
        camera_();
        SplashElement studio = drawn_("StudioLogo", 0, 0, null, 400, 200).AddComponent<SplashElement>();
        studio.upTime = 1.5f;
        studio.disappearanceTime = 0.5f;
        SplashElement title = drawn_("GameLogo", 0, 0, null, 400, 200).AddComponent<SplashElement>();
        title.waitTime = 2.5f;
        title.upTime = 2.0f;
        title.disappearanceTime = 0.5f;
        GameObject splash = obj_("Splash");
        splash.AddComponent<SplashGeneral>();
        // 5.5 s exceeds the sum of the game logo's three times, 2.5 + 2.0 + 0.5 = 5.0.
        splash.AddComponent<SplashScreenLast>().time = 5.5f;
    }

    // Level 2: the menu. Screens Main, Settings (above), Setups (left) and Credits (right).
    private static void menu_()
    {
        Camera camera = camera_();
        MenuCamera menuCamera = camera.gameObject.AddComponent<MenuCamera>();
        menuCamera.transition = curve_();
        // Screen positions match their objects: the settings canvas sits at y 12, Setups at x -20
        // and the credits panel at x 20, all at the camera's z of -10.
        menuCamera.screens = new[] { screen_("Main", 0, 0), screen_("Settings", 0, 12), screen_("Setups", -20, 0), screen_("Credits", 20, 0) };
        GameObject mainCanvas = obj_("MainCanvas"), settingsCanvas = obj_("SettingsCanvas", 0, 12);
        // Only the Main and Settings screens have canvases.
        menuCamera.canvas = new[] { canvas_(mainCanvas), canvas_(settingsCanvas) };
        // The swipe handler drives the same MenuCamera the buttons use.
        obj_("MenuSwipe").AddComponent<MainMenuSwipable>().menuCamera = menuCamera;

        GameObject background = obj_("Background");
        MainMenuBackground backgrounds = background.AddComponent<MainMenuBackground>();
        // Both backgrounds cover 1280 by 720 and are children of Background.
        backgrounds.dayBackground = drawn_("DayBackground", 0, 0, background, 1280, 720);
        backgrounds.nightBackground = drawn_("NightBackground", 0, 0, background, 1280, 720);
        GameObject title = drawn_("Title", 0, 3.5f, null, 500, 120);
        title.AddComponent<TextAutoScale>().animationCurve = curve_();
        title.AddComponent<TextAutoRotate>().animationCurve = curve_();
        Cloud cloud = drawn_("Cloud", 0, 4.2f, null, 200, 100).AddComponent<Cloud>();
        // The cloud gets its own second camera, which has no AudioListener.
        cloud.layerCamera = camera_("BackgroundCamera");
        cloud.speed = 1;
        drawn_("MenuPlayer", 7, -3).AddComponent<PlayerRotator>();

        // One-player play is a sprite button hit-tested through the camera; the two-player button
        // below is a canvas PlayButton reached through the clicks table.
        MainMenuPlayButton play = button_<MainMenuPlayButton>("PlayButton", -4, -2, camera);
        play.playerCount = 1;
        drawn_("PlayText", 0, 0, play.gameObject).AddComponent<MainMenuButtonText>().scaleCurve = curve_();
        PlayButton playTwo = obj_("PlayTwoButton", 4, -2, mainCanvas).AddComponent<PlayButton>();
        playTwo.playerCount = 2;
        playTwo.clickSound = new AudioClip("click");
        click_(playTwo.gameObject, playTwo.onClick);
        // The sprite exit button and the canvas quit button both carry DisactivedInWeb; only the
        // canvas one has a click handler, menuCamera.exitApp.
        button_<MainMenuExitButton>("ExitButton", 6, 3.5f, camera).gameObject.AddComponent<DisactivedInWeb>();
        GameObject quit = obj_("QuitButton", -6, 3.5f, mainCanvas);
        quit.AddComponent<DisactivedInWeb>();
        click_(quit, menuCamera.exitApp);
        RateButton rate = obj_("RateButton", 6, -4, mainCanvas).AddComponent<RateButton>();
        click_(rate.gameObject, rate.onActiveExit);
        FullGameButton fullGame = button_<FullGameButton>("FullGameButton", 0, -4, camera);
        fullGame.fullGameUrl = "store://full-game";
        // ActivatedInDemo goes on the full-game button, the reverse of the DisactivatedInDemo on
        // the setup toggles.
        fullGame.gameObject.AddComponent<ActivatedInDemo>();

        MainMenu mainMenu = obj_("MainMenu").AddComponent<MainMenu>();
        GameObject panel = obj_("SettingsPanel");
        MainMenuSettingsButton open = button_<MainMenuSettingsButton>("SettingsButton", -6, -4, camera);
        open.gameObject.AddComponent<SettingsButton>();
        open.settingsMenu = panel;
        open.mainMenu = mainMenu;
        MainMenuSettingsCloseButton close = drawn_("SettingsCloseButton", 6, -2, panel, 150, 100).AddComponent<MainMenuSettingsCloseButton>();
        close.renderCamera = camera;
        close.settingsMenu = panel;
        close.mainMenu = mainMenu;
        // Both settings buttons share the panel and MainMenu; openMenu is false only on the close
        // button.
        close.openMenu = false;
        checkbox_<SettingsMusicCheckbox>("MusicCheckbox", -2, 2, panel, camera);
        checkbox_<SettingsSoundEffectsCheckbox>("SoundCheckbox", 2, 2, panel, camera);
        checkbox_<SettingsButtonCountCheckbox>("ButtonCountCheckbox", 2, -2, panel, camera);
        // Deactivated after its children are built, so they stay inactive in the hierarchy, find_
        // lists them after active namesakes, and tap_ ignores them until the panel opens.
        panel.SetActive(false);
        // Four canvas toggles, one per Setting.Variable, each calling onToggle when its value
        // changes.
        setting_("MusicToggle", Setting.Variable.Music, settingsCanvas);
        setting_("SoundToggle", Setting.Variable.SFX, settingsCanvas);
        setting_("ButtonToggle", Setting.Variable.Button2, settingsCanvas);
        setting_("ButtonMultiToggle", Setting.Variable.Button2Multi, settingsCanvas);

        GameObject setups = obj_("Setups", -20, 0);
        // Relies on boot_'s tagged ProfileSetup still existing in this level; there is one toggle
        // per profile, e.g. "SetupClassic".
        foreach (Profile p in GameObject.FindWithTag("Profile Setup").GetComponent<ProfileSetup>().profiles)
        {
            GameObject g = obj_("Setup" + p.name, 0, 0, setups);
            Toggle toggle = g.AddComponent<Toggle>();
            SetupButton setupButton = g.AddComponent<SetupButton>();
            setupButton.setupName = p.name;
            // The new value is ignored; SetupButton flips its own state.
            toggle.onValueChanged.AddListener(on => setupButton.toggleState());
            g.AddComponent<DisactivatedInDemo>();
        }

        GameObject credits = obj_("CreditsPanel", 20, 0);
        CreditsOpenCloseButton openCredits = button_<CreditsOpenCloseButton>("CreditsOpenButton", 16, 2, camera);
        // The open button sits outside the panel; the close button is a child of the panel, so it
        // is hidden along with it.
        openCredits.credits = credits;
        openCredits.open = true;
        CreditsOpenCloseButton closeCredits = button_<CreditsOpenCloseButton>("CreditsCloseButton", 4, -2, camera, credits);
        closeCredits.credits = credits;
        // Deactivated last, after both buttons are wired.
        credits.SetActive(false);
    }

    /// <summary>
    /// z -10 matches the camera's depth, so moving to a screen keeps the camera's distance.
    /// </summary>
    private static MenuCamera.Screen screen_(string name, float x, float y) { return new MenuCamera.Screen { name = name, position = new Vector3(x, y, -10) }; }

    private static Canvas canvas_(GameObject g)
    {
        // RectTransform is added before Canvas.
        g.AddComponent<RectTransform>();
        return g.AddComponent<Canvas>();
    }

    private static void checkbox_<T>(string name, float x, float y, GameObject panel, Camera camera) where T : SettingsCheckbox, new()
    {
        GameObject g = drawn_(name, x, y, panel, 300, 100);
        // The toggle button is the clickable part, and entry points it at the checkbox component
        // on the same object.
        MainMenuSettingsToggleButton toggleButton = g.AddComponent<MainMenuSettingsToggleButton>();
        toggleButton.renderCamera = camera;
        T entry = g.AddComponent<T>();
        toggleButton.entry = entry;
        // The three checkbox classes share these fields but no base class that holds them.
        dynamic fields = entry;
        // With dynamic, these fields are bound by name when this line runs, so a renamed field
        // fails with a runtime binder error while the menu is built.
        fields.checkbox = drawn_(name + "Box", -1, 0, g);
        // Box at x -1 and text at x 0.5, both local to the checkbox.
        fields.text = drawn_(name + "Text", 0.5f, 0, g);
        fields.checkboxActive = sprite_("checkbox on");
        fields.checkboxInactive = sprite_("checkbox off");
        fields.textActive = sprite_(name + " text on");
        fields.textInactive = sprite_(name + " text off");
    }

    private static void setting_(string name, Setting.Variable variable, GameObject canvas)
    {
        GameObject g = obj_(name, 0, 0, canvas);
        Setting setting = g.AddComponent<Setting>();
        setting.variable = variable;
        setting.toggle = g.AddComponent<Toggle>();
        setting.toggle.onValueChanged.AddListener(on => setting.onToggle());
    }

    // Level 3: the match.
    private static void match_()
    {
        Camera camera = camera_();
        Game game = obj_("Game").AddComponent<Game>();
        // score_ puts the score at x -1 or 1 and its tens digit at x -1.5 or 1.5, all at y 4.3.
        game.leftScore = score_("LeftScore", -1);
        game.rightScore = score_("RightScore", 1);
        // Dash sits between the two scores and is later handed to EndGameMenu.
        GameObject dash = drawn_("Dash", 0, 4.3f);
        game.leftTeamName = drawn_("LeftTeamName", -2.5f, 4.3f).AddComponent<TeamName>();
        // The left name, at x -2.5, is right-aligned; the right name, at x 2.5, is left-aligned.
        game.leftTeamName.alignment = TeamName.Alignment.right;
        game.rightTeamName = drawn_("RightTeamName", 2.5f, 4.3f).AddComponent<TeamName>();
        game.rightTeamName.alignment = TeamName.Alignment.left;
        // All five text sprites share (0, 1) and 300 by 100; the goal text alone also carries a
        // ScaleSprite.
        game.outTextAlpha = drawn_("OutText", 0, 1, null, 300, 100).AddComponent<AlphaSprite>();
        GameObject goalText = drawn_("GoalText", 0, 1, null, 300, 100);
        game.goalTextAlpha = goalText.AddComponent<AlphaSprite>();
        game.goalTextScale = goalText.AddComponent<ScaleSprite>();
        game.deathTextAlpha = drawn_("DeathText", 0, 1, null, 300, 100).AddComponent<AlphaSprite>();
        game.leftWinsAlpha = drawn_("LeftWinsText", 0, 1, null, 300, 100).AddComponent<AlphaSprite>();
        game.rightWinsAlpha = drawn_("RightWinsText", 0, 1, null, 300, 100).AddComponent<AlphaSprite>();
        game.profileIcon = drawn_("ProfileIcon", 0, 3.2f).AddComponent<ProfileIconEffect>();
        game.profileIcon.animationCurve = curve_();
        game.ball = ball_();
        game.ballSpawnPosition = new Vector2(0, 2);
        // The ball and the player template are ordinary objects built in this scene.
        game.playerTemplate = player_();
        game.controls = controls_(camera);
        // Seven full-screen stadium backgrounds, all at the origin.
        game.stadiumEarth = drawn_("StadiumEarth", 0, 0, null, 1280, 720);
        game.stadiumStreet = drawn_("StadiumStreet", 0, 0, null, 1280, 720);
        game.stadiumBeach = drawn_("StadiumBeach", 0, 0, null, 1280, 720);
        game.stadiumSquash = drawn_("StadiumSquash", 0, 0, null, 1280, 720);
        game.stadiumIce = drawn_("StadiumIce", 0, 0, null, 1280, 720);
        game.stadiumMoon = drawn_("StadiumMoon", 0, 0, null, 1280, 720);
        game.stadiumSleepyHollow = drawn_("StadiumSleepyHollow", 0, 0, null, 1280, 720);
        game.goalSound = new AudioClip("goal");
        game.outSound = new AudioClip("out");
        game.winSound = new AudioClip("win");
        game.deathSound = new AudioClip("death");

        // Ground is a 20 by 1 collider at y -3 with no sprite.
        obj_("Ground", 0, -3).AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
        goalBox_("LeftGoalBack", -9, 1);
        // Spread direction is (1, 1) behind the left goal and (-1, 1) behind the right one.
        goalBox_("RightGoalBack", 9, -1);
        ButtonPause pause = drawn_("PauseButton", 8, 4.3f).AddComponent<ButtonPause>();
        pause.renderCamera = camera;
        // The pause sprite reuses the one drawn for this button; the play sprite is separate.
        pause.pauseSprite = pause.GetComponent<SpriteRenderer>().sprite;
        pause.playSprite = sprite_("play");
        button_<ButtonReload>("ReloadButton", 6.5f, 4.3f, camera);
        button_<ButtonBack>("BackButton", 5, 4.3f, camera);
        Tutorial tutorial = drawn_("Tutorial", 0, 0, null, 800, 400).AddComponent<Tutorial>();
        // The tutorial button is a child of the Tutorial and points back at it.
        button_<TutorialButton>("TutorialButton", 0, -1.5f, camera, tutorial.gameObject).tutorial = tutorial;
        drawn_("Hint", 0, -2, null, 400, 100).AddComponent<SpriteHide>();

        GameObject end = obj_("EndGame");
        EndGameMenu menu = end.AddComponent<EndGameMenu>();
        menu.animationCurve = curve_();
        menu.redScore = game.leftScore.gameObject;
        menu.blueScore = game.rightScore.gameObject;
        menu.dashScore = dash;
        // Base positions are read from the score objects score_ already placed, e.g. the left
        // score moves from (-1, 4.3, 0) to (-1.5, 2, 0).
        menu.redScoreBasePosition = menu.redScore.transform.position;
        menu.redScoreFinalPosition = new Vector3(-1.5f, 2, 0);
        menu.blueScoreBasePosition = menu.blueScore.transform.position;
        menu.blueScoreFinalPosition = new Vector3(1.5f, 2, 0);
        // The wins texts and team names are the objects Game already holds, not copies.
        menu.redTeamWinsText = game.leftWinsAlpha.gameObject;
        menu.blueTeamWinsText = game.rightWinsAlpha.gameObject;
        menu.teamWinsBasePosition = new Vector3(0, 1, 0);
        menu.teamWinsFinalPosition = new Vector3(0, 3, 0);
        menu.redTeamLogo = game.leftTeamName.gameObject;
        menu.blueTeamLogo = game.rightTeamName.gameObject;
        // Play-again and go-back text are separate sprites at the same points as their buttons,
        // all children of EndGame.
        menu.playAgainButton = button_<EndGamePlayAgainButton>("PlayAgainButton", -2, -1, camera, end).gameObject;
        menu.playAgainText = drawn_("PlayAgainText", -2, -1, end);
        menu.goBackButton = button_<EndGameGoBackButton>("GoBackButton", 2, -1, camera, end).gameObject;
        menu.goBackText = drawn_("GoBackText", 2, -1, end);
        menu.background = drawn_("EndBackground", 0, 0, end, 1280, 720);
        // Assigned last, once the whole end menu is built.
        game.endGame = end;
    }

    private static Score score_(string name, float x)
    {
        // Ten sprites, "digit 0" through "digit 9", in one array shared by the units and the tens
        // digit.
        Sprite[] digits = new Sprite[10];
        for (int i = 0; i < digits.Length; i++) digits[i] = sprite_("digit " + i);
        GameObject dozen = drawn_(name + "Dozen", x * 1.5f, 4.3f);
        // The tens digit starts with its renderer disabled.
        dozen.GetComponent<SpriteRenderer>().enabled = false;
        dozen.AddComponent<ScoreDozen>().scoreSprites = digits;
        Score score = drawn_(name, x, 4.3f).AddComponent<Score>();
        score.scoreSprites = digits;
        return score;
    }

    private static GameObject ball_()
    {
        // The ball's own 30 by 30 sprite; the five kinds below each bring a sprite, a physics
        // material and a hit sound.
        GameObject g = drawn_("Ball", 0, 2, null, 30, 30);
        Ball ball = g.AddComponent<Ball>();
        ball.footballBallTexture = sprite_("football", 30, 30);
        ball.footballBallMaterial = new PhysicsMaterial2D { name = "football" };
        ball.footballBallSound = new AudioClip("football hit");
        // Tennis is 15 pixels and beachball and steel are 40; football and zombie head match the
        // default 30.
        ball.tennisBallTexture = sprite_("tennis", 15, 15);
        ball.tennisBallMaterial = new PhysicsMaterial2D { name = "tennis" };
        ball.tennisBallSound = new AudioClip("tennis hit");
        ball.beachballBallTexture = sprite_("beachball", 40, 40);
        ball.beachballBallMaterial = new PhysicsMaterial2D { name = "beachball" };
        ball.beachballBallSound = new AudioClip("beachball hit");
        ball.steelBallTexture = sprite_("steel", 40, 40);
        ball.steelBallMaterial = new PhysicsMaterial2D { name = "steel" };
        ball.steelBallSound = new AudioClip("steel hit");
        ball.zombieHeadBallTexture = sprite_("zombieHead", 30, 30);
        ball.zombieHeadBallMaterial = new PhysicsMaterial2D { name = "zombieHead" };
        ball.zombieHeadBallSound = new AudioClip("zombieHead hit");
        // The body and collider come after the sprites.
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<CircleCollider2D>();
        return g;
    }

    // The template the match clones for every player.
    private static GameObject player_()
    {
        GameObject root = obj_("Player", 0, -1);
        Player player = root.AddComponent<Player>();
        root.AddComponent<PlayerAI>();
        // Head, body, arms and legs come from part_, each with its own collider and Rigidbody2D;
        // the head also gets a HingeJoint2D.
        player.head = part_<CircleCollider2D>("Head", 0, 1, root);
        player.head.AddComponent<HingeJoint2D>();
        player.headCollider = player.head.AddComponent<Collidable>();
        player.spaceSuitHelmetAccessory = drawn_("Helmet", 0, 0, player.head);
        player.body = part_<BoxCollider2D>("Body", 0, 0, root);
        player.bodyCollider = player.body.AddComponent<Collidable>();
        // Arms sit at x -0.4 and 0.4, y 0.3; each limiter bounds its own joint between -30 and 60.
        player.leftHand = arm_("LeftHand", -0.4f, root);
        player.rightHand = arm_("RightHand", 0.4f, root);
        // The out parameters fill the player's collider and foot fields directly.
        player.mainLegHinge = leg_("MainLeg", -0.15f, root, out player.mainLegCollider, out player.leftFoot);
        player.secondaryLegHinge = leg_("SecondaryLeg", 0.15f, root, out player.secondaryLegCollider, out player.rightFoot);
        // LegBall has a collider and a Collidable but no sprite and no Rigidbody2D.
        GameObject legBall = obj_("LegBall", 0, -1.1f, root);
        legBall.AddComponent<CircleCollider2D>();
        player.legBallCollider = legBall.AddComponent<Collidable>();
        return root;
    }

    private static GameObject part_<T>(string name, float x, float y, GameObject parent) where T : Collider2D, new()
    {
        // Drawn 50 by 50 with a collider of type T and a Rigidbody2D.
        GameObject g = drawn_(name, x, y, parent, 50, 50);
        g.AddComponent<T>();
        g.AddComponent<Rigidbody2D>();
        return g;
    }

    private static GameObject arm_(string name, float x, GameObject root)
    {
        GameObject g = part_<BoxCollider2D>(name, x, 0.3f, root);
        HingeJointLimiter limiter = g.AddComponent<HingeJointLimiter>();
        limiter.joint = g.AddComponent<HingeJoint2D>();
        limiter.minAngle = -30;
        limiter.maxAngle = 60;
        return g;
    }

    private static LegHinge leg_(string name, float x, GameObject root, out Collidable collider, out GameObject foot)
    {
        GameObject g = part_<BoxCollider2D>(name, x, -0.7f, root);
        LegHinge hinge = g.AddComponent<LegHinge>();
        hinge.joint = g.AddComponent<HingeJoint2D>();
        collider = g.AddComponent<Collidable>();
        // MainLeg gets LeftFoot and any other leg gets RightFoot, 0.4 below the leg, with a
        // collider but no Rigidbody2D.
        foot = drawn_(name == "MainLeg" ? "LeftFoot" : "RightFoot", 0, -0.4f, g);
        foot.AddComponent<CircleCollider2D>();
        return hinge;
    }

    // Four layouts; a one-button layout gives both players of a side the same button, but for the
    // computer's side (player 1) of a one-player layout, whose two players press their own.
    private static Controls controls_(Camera camera)
    {
        GameObject g = obj_("Controls");
        Controls controls = g.AddComponent<Controls>();
        // Flags are (twoButtons, onePlayer): (false, true), (true, true), (false, false) and
        // (true, false).
        controls.onePlayerOneButtonRightGroup = group_("OnePlayerOneButtonRight", g, camera, false, true);
        controls.onePlayerTwoButtonsRightGroup = group_("OnePlayerTwoButtonsRight", g, camera, true, true);
        controls.twoPlayersOneButtonGroup = group_("TwoPlayersOneButton", g, camera, false, false);
        controls.twoPlayersTwoButtonsGroup = group_("TwoPlayersTwoButtons", g, camera, true, false);
        return controls;
    }

    private static GameObject group_(string name, GameObject controls, Camera camera, bool twoButtons, bool onePlayer)
    {
        GameObject g = obj_(name, 0, 0, controls);
        ControlButtonGroup group = g.AddComponent<ControlButtonGroup>();
        group.p1b1 = controlButton_("P1B1", -7, KeyCode.W, g, camera);
        // Example: TwoPlayersOneButton gives p1b2 = p1b1 and p2b2 = p2b1; OnePlayerOneButtonRight
        // gives P1 both W and S, with p2b2 = p2b1.
        group.p1b2 = twoButtons || onePlayer ? controlButton_("P1B2", -4.5f, KeyCode.S, g, camera) : group.p1b1;
        group.p2b1 = controlButton_("P2B1", 7, KeyCode.UpArrow, g, camera);
        group.p2b2 = twoButtons ? controlButton_("P2B2", 4.5f, KeyCode.DownArrow, g, camera) : group.p2b1;
        return g;
    }

    private static ControlButton controlButton_(string name, float x, KeyCode key, GameObject group, Camera camera)
    {
        // Buttons sit at y -4, drawn 200 by 150, with a 2 by 1.5 collider.
        GameObject g = drawn_(name, x, -4, group, 200, 150);
        g.AddComponent<BoxCollider2D>().size = new Vector2(2, 1.5f);
        ControlButton button = g.AddComponent<ControlButton>();
        button.renderCamera = camera;
        button.activeSprite = sprite_(name + " pressed", 200, 150);
        // Keys are W and S for player 1 and the arrow keys for player 2.
        button.key = key;
        return button;
    }

    private static void goalBox_(string name, float x, float spreadX)
    {
        GameObject g = obj_(name, x, 0);
        // A 1 by 6 collider centred at y 0.
        g.AddComponent<BoxCollider2D>().size = new Vector2(1, 6);
        g.AddComponent<BehindGoalBox>().spreadDirection = new Vector2(spreadX, 1);
    }
}
