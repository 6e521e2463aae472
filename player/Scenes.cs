// The Unity player's part: the build's scenes, built in code as the editor's scene files would hold
// them, with blank placeholder art named as the scripts expect.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds every scene of the build from code instead of from scene files. Register resets the
/// engine and asset table, sets ConvertPosition's defaults, creates the shared prefabs into static
/// fields, and then registers one builder per scene in build order, beginning with Start. A builder
/// runs when its scene loads. It creates a camera, the shared scene objects (directly or through
/// data) and the board of fields, characters and gates. Small helpers make the blank 64-pixel
/// sprites, short silent clips, sized colliders and grid positions. The builders read the static
/// prefab fields, so makePrefabs must have run before any scene loads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Source text handed to TextCutter.textToCut on the TextMesh prefab; TextMeshController reads
    /// it through that cutter.
    /// </summary>
    const string chapters = "<Act one<#Chapter \"one\" text#<Act two<#Two(lines#" +
        "#Three#" + "#Four#" + "#Five#" + "#Six#" + "#Seven#" + "#Eight \"quoted\" then more#" + "#Nine#" + "#Ten#" + "#Eleven#" + "#Twelve#";

    /// <summary>
    /// Prefabs shared by the scene builders; all are filled by makePrefabs during Register.
    /// </summary>
    static GameObject steam, frame, defaults, textMesh, notice, cloud, soundPrefab, levelMenu, levelOpener, startMenu, startOpener;
    static TitleCard titleCard;
    static Character character;
    static List<GameObject> music;
    static List<RuntimeAnimatorController> controllers;

    /// <summary>Registers the build's scenes in build order and makes the prefabs.</summary>
    public static void Register()
    {
        // Clears the engine and the asset table first, so calling Register again does not stack
        // scenes or leftover assets from an earlier run.
        Engine.Reset();
        Resources.assets.Clear();
        // Set before makePrefabs and before any scene builder, so every ConvertPosition use made
        // while building sees these values.
        ConvertPosition.def_A = new Vector2(112f, 14f);
        ConvertPosition.def_B = new Vector2(32f, 54f);
        makePrefabs();
        // Registration order is build order, so the scene number passed with --scene counts along
        // this list starting from Start. Level1 and Level8 share one builder and differ only in
        // the flag.
        Engine.AddScene("Start", startScreen);
        Engine.AddScene("Level1", () => level(false));
        Engine.AddScene("Level8", () => level(true));
        Engine.AddScene("End", endScreen);
        Engine.AddScene("Demo4", demo);
        Engine.AddScene("Pad5", pad);
    }

    static Sprite sprite(string name)
    {
        // Blank 64x64 texture with a centred pivot and 1 pixel per unit, so the sprite spans 64
        // world units.
        Sprite s = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f), 1);
        s.name = name;
        return s;
    }

    static AudioClip clip(string name)
    {
        // 22050 mono samples at 44100 Hz gives a half-second clip.
        return AudioClip.Create(name, 22050, 1, 44100, false);
    }

    static GameObject obj(string name, Transform parent = null, Vector3 at = default(Vector3))
    {
        GameObject g = new GameObject(name);
        // Parent is set before position, and position is in world space, so a child lands at the
        // given world point whatever its parent's position is.
        g.transform.parent = parent;
        g.transform.position = at;
        return g;
    }

    static SpriteRenderer art(GameObject g, string spriteName)
    {
        SpriteRenderer s = g.AddComponent<SpriteRenderer>();
        s.sprite = sprite(spriteName);
        return s;
    }

    static Animator animated(string name, Transform parent, Vector3 at = default(Vector3))
    {
        GameObject g = obj(name, parent, at);
        art(g, name);
        return g.AddComponent<Animator>();
    }

    static T box<T>(GameObject g, float width, float height) where T : Collider2D
    {
        T c = g.AddComponent<T>();
        // Width and height are in world units, the same units as the 64-unit placeholder sprites.
        c.size = new Vector2(width, height);
        return c;
    }

    static Vector3 cell(int a, int b)
    {
        // Grid cell (a, b) to world position, as computed by ConvertPosition.
        return ConvertPosition.converGridToWorld(a, b);
    }

    static T prefab<T>(T root) where T : Object
    {
        return Engine.Prefab(root);
    }

    static void makePrefabs()
    {
        // Steam and frame must exist before defaultObject runs, because it copies these two static
        // fields.
        steam = prefab(obj("SteamManager"));
        steam.AddComponent<SteamManager>();
        steam.AddComponent<SteamStatsAndAchievements>();
        steam.AddComponent<SteamDebugDisplay>();

        frame = prefab(obj("Frame"));
        art(frame, "frame");
        frame.AddComponent<LetterBox>();

        defaults = prefab(defaultObject());

        textMesh = prefab(obj("TextMesh"));
        TextCutter cutter = textMesh.AddComponent<TextCutter>();
        // TextMeshController reads the text only through the cutter assigned as srcText, and
        // writes to the two TextMeshPro children below.
        cutter.textToCut = chapters;
        TextMeshController text = textMesh.AddComponent<TextMeshController>();
        text.srcText = cutter;
        text.titleCardMesh = obj("TitleText", textMesh.transform).AddComponent<TextMeshPro>();
        text.actNumberMesh = obj("ActText", textMesh.transform).AddComponent<TextMeshPro>();

        notice = prefab(obj("CombineNotice"));
        art(notice, "combine notice");

        cloud = prefab(obj("Cloud"));
        art(cloud, "cloud");
        cloud.AddComponent<CloudAnimator>();

        soundPrefab = prefab(obj("Sound"));
        soundPrefab.AddComponent<AudioSource>();
        music = new List<GameObject>();
        // One prefab per act, each holding a child AudioSource with its own silent clip. PlaySound
        // receives the whole list.
        for (int act = 1; act <= 2; act++)
        {
            GameObject m = prefab(obj("Music Act " + act));
            obj("Music Act " + act + " Track", m.transform).AddComponent<AudioSource>().clip = clip("music act " + act);
            music.Add(m);
        }

        controllers = new List<RuntimeAnimatorController>();
        foreach (string c in Colorable.colorTypes)
        {
            // One controller per color name in Colorable.colorTypes, in the same order; Data gets
            // this list as characterControllers.
            controllers.Add(new RuntimeAnimatorController { name = c });
        }

        GameObject cardObject = prefab(obj("TitleCard"));
        titleCard = cardObject.AddComponent<TitleCard>();
        GameObject button = obj("ContinueButton", cardObject.transform, new Vector3(0, -400, 0));
        titleCard.continueButton = art(button, "continue");
        // A 3D BoxCollider, unlike the 2D colliders used elsewhere.
        button.AddComponent<BoxCollider>().size = new Vector3(200, 80, 1);
        button.AddComponent<Animator>();
        button.AddComponent<TitleCardButton>();
        titleCard.line_top = art(obj("LineTop", cardObject.transform), "line");
        titleCard.line_bot = art(obj("LineBot", cardObject.transform), "line");
        titleCard.black = art(obj("Black", cardObject.transform, new Vector3(0, 0, 5)), "black");
        titleCard.thanksForPlaying = sprite("thanks");

        // Character prefab given to Data; it is white and gets initialColor because byMaterial is
        // false.
        character = prefab(makeCharacter("Character", "white", Vector3.zero, 1, false));

        // The level menu and the start-screen menu are two separate prefab pairs. Only the start
        // one has credits.
        makeMenu(false, out levelMenu, out levelOpener);
        makeMenu(true, out startMenu, out startOpener);
    }

    /// <summary>The pause menu and the opener that brings it back; credits only on the start screen.</summary>
    static void makeMenu(bool withCredits, out GameObject menuPrefab, out GameObject openerPrefab)
    {
        // The "Start" prefix keeps every object of the start menu named apart from the level
        // menu's, so Find and show can tell them apart.
        string prefix = withCredits ? "Start" : "";
        GameObject opener = prefab(obj(prefix + "MenuOpener"));
        GameObject openButton = uiButton(prefix + "MenuButton", opener.transform, new Vector3(-400, 480, -900));
        UI_OpenMenu open = openButton.AddComponent<UI_OpenMenu>();

        GameObject menuObject = prefab(obj(prefix + "Menu"));
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        // The menu keeps its own opener so it can bring that opener back; the opener's button
        // links the other way at the end.
        menu.closedMenu = opener;
        menu.blackSprite = art(obj(prefix + "MenuBlack", menuObject.transform), "black");
        menu.decoLines = obj(prefix + "DecoLines", menuObject.transform);
        art(obj(prefix + "DecoLine", menu.decoLines.transform), "line");
        GameObject canvas = obj(prefix + "MenuCanvas", menuObject.transform);
        canvas.AddComponent<Canvas>();
        menu.dontFade = ui(prefix + "MenuLogo", canvas.transform, new Vector3(400, 400, -900));
        uiButton(prefix + "Continue", canvas.transform, new Vector3(400, 250, -900)).AddComponent<UI_CloseMain>();
        uiButton(prefix + "Restart", canvas.transform, new Vector3(400, 150, -900)).AddComponent<UI_Restart>();
        uiButton(prefix + "FirstLevel", canvas.transform, new Vector3(400, 50, -900)).AddComponent<UI_GoMainScene>();
        uiButton(prefix + "Quit", canvas.transform, new Vector3(400, -250, -900)).AddComponent<UI_QuitGame>();
        // Sprite versions of Restart, FirstLevel and Quit sit beside the UI buttons. isRestart
        // marks the first LoadLevelButton, while the second keeps its default.
        spriteButton<LoadLevelButton>(prefix + "RestartSprite", menuObject.transform, new Vector3(700, 150, -900)).isRestart = true;
        spriteButton<LoadLevelButton>(prefix + "FirstLevelSprite", menuObject.transform, new Vector3(700, 50, -900));
        spriteButton<quitButton>(prefix + "QuitSprite", menuObject.transform, new Vector3(700, -250, -900));
        if (withCredits)
        {
            // The credits prefab is built with references back to this menu and opener, so its
            // exit button can reopen them.
            uiButton(prefix + "Credits", canvas.transform, new Vector3(400, -50, -900)).AddComponent<UI_OpenCredits>().credit_prefab = makeCredits(menuObject, opener);
        }
        // Assigned only after the menu object is complete, closing the link from the opener to the
        // menu.
        open.mainMenu = menuObject;
        menuPrefab = menuObject;
        openerPrefab = opener;
    }

    static GameObject makeCredits(GameObject menu, GameObject opener)
    {
        GameObject credits = prefab(obj("Credits"));
        GameObject exit = obj("CreditsExit", credits.transform, new Vector3(400, -400, -950));
        art(exit, "credits exit");
        exit.AddComponent<Animator>();
        box<BoxCollider2D>(exit, 200, 80);
        ExitCredits_Button button = exit.AddComponent<ExitCredits_Button>();
        // Timestamp is made as a separate prefab, not as a child of the credits.
        button.updateTimestamp = prefab(obj("Timestamp"));
        button.mainMenuPrefab = menu;
        button.mainMenuOpener = opener;
        button.activeBlur = credits.AddComponent<BlurOptimized>();
        GameObject text = obj("CreditsText", credits.transform);
        button.textmeshController = text.AddComponent<TextMeshController>();
        // The credits' TextMeshController starts disabled.
        button.textmeshController.enabled = false;
        obj("CreditsNames", text.transform).AddComponent<TextMeshPro>().text = "Credits";
        art(obj("CreditsLogo", text.transform), "credits logo");
        obj("CreditsLine", text.transform, Vector3.zero).AddComponent<Canvas>();
        return credits;
    }

    static Image ui(string name, Transform parent, Vector3 at)
    {
        // Made with a RectTransform from the start, as UI Images need one.
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.parent = parent;
        g.transform.position = at;
        Image image = g.AddComponent<Image>();
        image.sprite = sprite(name);
        return image;
    }

    static GameObject uiButton(string name, Transform parent, Vector3 at)
    {
        Image image = ui(name, parent, at);
        // Every UI button gets a 200x60 collider and a hover sprite named "NAME hover".
        box<BoxCollider2D>(image.gameObject, 200, 60);
        UI_Button button = image.gameObject.AddComponent<UI_Button>();
        button.hoverSprite = sprite(name + " hover");
        return image.gameObject;
    }

    static T spriteButton<T>(string name, Transform parent, Vector3 at) where T : MonoBehaviour
    {
        GameObject g = obj(name, parent, at);
        art(g, name);
        box<BoxCollider2D>(g, 200, 60);
        T button = g.AddComponent<T>();
        // Sets the public field named hoverSprite through reflection. A T without that field makes
        // GetField return null, and SetValue then throws.
        typeof(T).GetField("hoverSprite").SetValue(button, sprite(name + " hover"));
        return button;
    }

    static GameObject camera(Vector3 at)
    {
        GameObject cam = obj("Main Camera", null, at);
        // The MainCamera tag is what lets Camera.main, and so Commands' pointing, find this
        // camera.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        cam.AddComponent<CamSizeUpdate>();
        return cam;
    }

    static PlaySound playSound()
    {
        PlaySound p = obj("PlaySound").AddComponent<PlaySound>();
        // The sound prefab is passed as its AudioSource component, not as the object.
        p.soundPrefab = soundPrefab.GetComponent<AudioSource>();
        p.musicPrefabs = music;
        foreach (System.Reflection.FieldInfo f in typeof(PlaySound).GetFields())
        {
            // Fills each public AudioClip field with a silent clip named after the field. A field
            // whose name starts with "ui_" gets "Interface " in front.
            if (f.FieldType == typeof(AudioClip)) f.SetValue(p, clip((f.Name.StartsWith("ui_") ? "Interface " : "") + f.Name));
        }
        p.ui_menu_hover = new List<AudioClip> { clip("Interface hover 1"), clip("Interface hover 2") };
        p.ui_continue_click = new List<AudioClip> { clip("Interface click 1") };
        // Five surfaces times three variants give 15 step clips, such as "wood_l", "wood_r" and
        // "wood get up".
        foreach (string surface in new[] { "wood", "metall", "footsteps_bridge", "footsteps_remote", "footsteps_boat" })
        {
            foreach (string side in new[] { "_l", "_r", " get up" })
            {
                p.allStepSounds.Add(clip(surface + side));
            }
        }
        return p;
    }

    /// <summary>Keeps Steam and the frame across loads: a scene started on its own starts them.</summary>
    static GameObject defaultObject()
    {
        // Used twice: once as the Default prefab in makePrefabs and once placed directly by the
        // start and end screens.
        GameObject g = obj("Default");
        ContainedByDefault contained = g.AddComponent<ContainedByDefault>();
        contained.steamManager = steam;
        contained.frame = frame;
        return g;
    }

    static void startScreen()
    {
        GameObject cam = camera(new Vector3(0, 0, -1000));
        defaultObject();
        playSound();
        obj("SceneLoader").AddComponent<SceneLoader>().isStartScreen = true;

        // The start screen's own opener, separate from the startOpener prefab, whose button points
        // at the startMenu prefab.
        GameObject opener = obj("MenuOpener");
        GameObject openButton = uiButton("StartMenuButton", opener.transform, new Vector3(-400, 480, -900));
        openButton.AddComponent<UI_OpenMenu>().mainMenu = startMenu;

        GameObject start = obj("StartButton", null, new Vector3(0, -200, -100));
        SpriteRenderer startSprite = art(start, "start");
        start.AddComponent<Animator>();
        box<BoxCollider2D>(start, 300, 100);
        StartGameButton startButton = start.AddComponent<StartGameButton>();
        startButton.blackSprite = art(obj("StartBlack", null, new Vector3(0, 0, -200)), "black");
        // The black overlay starts fully transparent.
        startButton.blackSprite.color = new Color(1, 1, 1, 0);

        LogoShow logo = obj("LogoShow").AddComponent<LogoShow>();
        logo.black = art(obj("IntroBlack", null, new Vector3(0, 0, -300)), "black");
        logo.galnonix = art(obj("Logo"), "logo");
        logo.jumpsuit = art(obj("Jumpsuit"), "jumpsuit");
        logo.title = art(obj("Title##1"), "title");
        logo.startButton = startSprite;
        logo.blur = cam.AddComponent<BlurOptimized>();
        logo.mainMenu = openButton.GetComponent<Image>();
        // Logo, jumpsuit, title, start button and menu button all start at alpha 0, fully
        // transparent.
        foreach (SpriteRenderer s in new[] { logo.galnonix, logo.jumpsuit, logo.title, startSprite })
        {
            s.color = new Color(1, 1, 1, 0);
        }
        logo.mainMenu.color = new Color(1, 1, 1, 0);
    }

    static void endScreen()
    {
        camera(new Vector3(0, 0, -1000));
        defaultObject();
        // Only this scene sets isEndScreen; the levels get an AchievementUnlocker through data
        // without it.
        obj("AchievementUnlocker").AddComponent<AchievementUnlocker>().isEndScreen = true;
        art(obj("TheEnd"), "the end");
        obj("DemoEnd").AddComponent<DemoEnd>();
        obj("ModuleCounter").AddComponent<ModuleCounter>();
    }

    static Character makeCharacter(string name, string color, Vector3 at, int direction, bool byMaterial)
    {
        GameObject g = obj(name, null, at);
        // Offset z -30 puts characters in front of the exits, whose offset is -10.
        g.AddComponent<ConvertPosition>().offset = new Vector3(0, 0, -30);
        Character c = g.AddComponent<Character>();
        // The direction given here is what show prints as "direction".
        g.AddComponent<Navigator_New>().direction = direction;
        g.AddComponent<CharacterAnimator>();
        // Same 60x36 box as a field, so a character covers one cell.
        box<BoxCollider2D>(g, 60, 36);
        GameObject visual = obj(name + " Visual", g.transform, at);
        art(visual, "character");
        visual.AddComponent<Animator>();
        c.colorSetter = colorSetter(name, color, g.transform);
        // With byMaterial, initialColor stays unset, so the color appears only in the setter's
        // material name, "Character red" for red.
        if (!byMaterial) c.initialColor = color;
        return c;
    }

    static Renderer colorSetter(string owner, string color, Transform parent)
    {
        SpriteRenderer setter = obj(owner + " ColorSetter", parent).AddComponent<SpriteRenderer>();
        // Material named "Character " plus the color, shared by characters, bridges, walls and
        // suckers.
        setter.sharedMaterial = new Material("Character " + color);
        return setter;
    }

    static Field field(int a, int b, Transform parent = null, string name = null)
    {
        // Default name "Field a,b", for example "Field 5,0". pad looks a field up by this exact
        // name.
        GameObject g = obj(name ?? ("Field " + a + "," + b), parent, cell(a, b));
        art(g, "field");
        box<BoxCollider2D>(g, 60, 36);
        return g.AddComponent<Field>();
    }

    static Data data()
    {
        // GridSetup is created before Data.
        obj("GridSetup").AddComponent<GridSetup>();
        Data d = obj("Data").AddComponent<Data>();
        d.textMeshPrefab = textMesh;
        d.containedByDefault = defaults;
        d.mainMenuClosed = levelOpener;
        d.steamManager = steam.GetComponent<SteamStatsAndAchievements>();
        d.combineButtonNotice = notice;
        // Field names are used as they stand, including tilteCardPrefab.
        d.tilteCardPrefab = titleCard;
        d.character = character;
        d.characterControllers = controllers;
        d.mainMenuPrefab = levelMenu;
        // Sound, cons and dev switches are all turned on for every level-type scene.
        d.enableSound = true;
        d.enableCons = true;
        d.enableDev = true;
        playSound();
        obj("SceneLoader").AddComponent<SceneLoader>();
        obj("AchievementUnlocker").AddComponent<AchievementUnlocker>();
        return d;
    }

    static void lanes(int length)
    {
        // Length L gives L fields on lane b = 0 and L - 1 on lane b = 1. Example: lanes(8) gives a
        // 0..7 on b 0 and a 0..6 on b 1, 15 fields in all.
        for (int a = 0; a < length; a++)
        {
            field(a, 0);
            if (a < length - 1) field(a, 1);
        }
    }

    static Torch exit(string name, int a, int b)
    {
        GameObject g = obj(name, null, cell(a, b));
        // Offset z -10, behind the characters' -30.
        g.AddComponent<ConvertPosition>().offset = new Vector3(0, 0, -10);
        art(g, "exit");
        g.AddComponent<Animator>();
        // Gets a PolygonCollider2D sized like a field.
        box<PolygonCollider2D>(g, 60, 36);
        return g.AddComponent<Torch>();
    }

    /// <summary>
    /// Two lanes of fields (b = 0 and 1) with characters, gates in pockets below and above them, and
    /// two exits at the lanes' ends.
    /// </summary>
    static void level(bool second)
    {
        GameObject cam = camera(new Vector3(400, 50, -1000));
        data();
        lanes(8);
        makeCharacter("Red", "red", cell(0, 0), 1, true);
        makeCharacter("Blue", "blue", cell(2, 0), 1, false);
        makeCharacter("Yellow", "yellow", cell(0, 1), 1, false);
        makeCharacter("White", "white", cell(3, 1), 1, false);

        // Each gate sits one cell below the lanes at b = -1, with a plain field beyond it at b =
        // -2, so crossing the gate leads somewhere. The red bridge is at a = 1, the blue wall at a
        // = 3 and the boat at a = 5.
        GameObject bridgeObject = obj("RedBridge", null, cell(1, -1));
        Bridge bridge = bridgeObject.AddComponent<Bridge>();
        bridge.initialColor = "red";
        bridge.colorSetter = colorSetter("RedBridge", "red", bridgeObject.transform);
        // The gate's own field is a child of the gate, so it is part of that gate's object.
        field(1, -1, bridgeObject.transform);
        animated("RedBridge Visual", bridgeObject.transform, cell(1, -1));
        field(1, -2);

        GameObject wallObject = obj("BlueWall", null, cell(3, -1));
        Bridge wall = wallObject.AddComponent<Bridge>();
        wall.isWall = true;
        wall.initialColor = "blue";
        wall.colorSetter = colorSetter("BlueWall", "blue", wallObject.transform);
        field(3, -1, wallObject.transform);
        WallAnimator wallAnimator = wallObject.AddComponent<WallAnimator>();
        wallAnimator.topLayer = animated("BlueWall Top", wallObject.transform).GetComponent<SpriteRenderer>();
        wallAnimator.botLayer = animated("BlueWall Bottom", wallObject.transform).GetComponent<SpriteRenderer>();
        wallAnimator.doubleLayer = art(obj("BlueWall Double", wallObject.transform), "wall double");
        wall.wallAnimator = wallAnimator;
        field(3, -2);

        GameObject boatObject = obj("Boat", null, cell(5, -1));
        Boat boat = boatObject.AddComponent<Boat>();
        BoatAnimator boatAnimator = boatObject.AddComponent<BoatAnimator>();
        boatAnimator.direc = 1;
        // The boat's two stops, (5,-1) and (5,-2), are children of the boat; the plain field
        // (5,-3) lies beyond them.
        boat.startField = field(5, -1, boatObject.transform, "BoatStart");
        boat.secondField = field(5, -2, boatObject.transform, "BoatSecond");
        boatAnimator.leftAnimator = animated("Boat Left", boatObject.transform);
        boatAnimator.rightAnimator = animated("Boat Right", boatObject.transform);
        field(5, -3);
        obj("SoundDisplay").AddComponent<TextMesh>().gameObject.AddComponent<SoundDisplay>();

        GameObject remoteObject = obj("RemoteBridge", null, cell(2, 2));
        RemoteBridge remote = remoteObject.AddComponent<RemoteBridge>();
        Field remoteField = field(2, 2, remoteObject.transform);
        // The remote bridge at (2,2) has one field; its button at (1,1) stands on lane 1, where a
        // character can reach it.
        remoteField.stopInMovementtt = true;
        remote.fields = new[] { remoteField };
        animated("RemoteBridge Visual", remoteObject.transform);
        field(2, 3);
        GameObject buttonObject = obj("RemoteButton", null, cell(1, 1));
        buttonObject.AddComponent<ConvertPosition>();
        art(buttonObject, "remote button");
        buttonObject.AddComponent<Animator>();
        buttonObject.AddComponent<RemoteButton>().remoteBridge = remote;

        GameObject suckerObject = obj("GreenSucker", null, cell(5, 2));
        Sauger sucker = suckerObject.AddComponent<Sauger>();
        sucker.initialColor = "green";
        sucker.colorSetter = colorSetter("GreenSucker", "green", suckerObject.transform);
        box<BoxCollider2D>(suckerObject, 60, 36);
        animated("GreenSucker Visual", suckerObject.transform, cell(5, 2));
        // The trigger sits one cell left of the sucker at (4,2) and gets its own field there.
        GameObject trigger = obj("SuckerTrigger", suckerObject.transform, cell(4, 2));
        art(trigger, "trigger");
        sucker.setupTrigger = trigger.AddComponent<ConvertPosition>();
        field(4, 2);

        // Exits sit at the last cell of each lane: with lanes(8) that is (7,0) on lane 0 and (6,1)
        // on lane 1.
        exit("Exit1", 7, 0);
        exit("Exit2", 6, 1);
        art(obj("Hint", null, cell(0, -1)), "hint").gameObject.AddComponent<ShowAfterTitleCard>();

        // Everything below is only in Level8: the camera ride, clouds, city light and spark.
        if (!second) return;
        CameraPath path = cam.AddComponent<CameraPath>();
        path.camPoint = obj("CamPoint", null, new Vector3(600, 100, -1000)).transform;
        path.duration = 2f;
        GameObject ride = obj("RideButton", null, new Vector3(800, 450, -900));
        art(ride, "ride button");
        ride.AddComponent<Animator>();
        box<BoxCollider2D>(ride, 120, 60);
        ride.AddComponent<ContinueButton2>().kameraFahrt = obj("CameraRide").AddComponent<KameraFahrtTest>();

        GameObject clouds = obj("Clouds", null, new Vector3(-600, 0, 100));
        clouds.AddComponent<MasterCloud>().defaultCloud = cloud.GetComponent<CloudAnimator>();
        GameObject light = obj("CityLight", null, cell(6, 3));
        art(light, "light");
        CityLight city = light.AddComponent<CityLight>();
        city.lightRed = sprite("light red");
        city.lightWhite = sprite("light white");
        city.lightWhite_big = sprite("light white big");
        art(obj("Spark"), "spark").gameObject.AddComponent<LifeTime>();
    }

    /// <summary>
    /// The demo tools: PassIni repeats moves, module placeholders are placed over the fields as the
    /// editor does, ModuleMaster picks their sprites, ScreenshotMachine photographs poses.
    /// </summary>
    static void demo()
    {
        camera(new Vector3(400, 50, -1000));
        data();
        lanes(6);
        makeCharacter("Red", "red", cell(0, 0), 1, false);
        makeCharacter("Blue", "blue", cell(0, 1), 1, false);
        obj("PassIni").AddComponent<PassIni>();
        obj("Debug").AddComponent<DebugLayouter>();

        GameObject placeholders = obj("Placeholders");
        // Three modules far right of the lanes, 4 cells apart: i = 0 covers cells 20 and 21, i = 1
        // covers 24 and 25, and i = 2 covers 28 and 29 plus a negative field at (28,1).
        for (int i = 0; i < 3; i++)
        {
            GameObject m = obj("Module " + i, placeholders.transform, cell(20 + 4 * i, 0));
            ModulePlaceholder mp = m.AddComponent<ModulePlaceholder>();
            GameObject visual = obj("City-" + (i + 1) + "a-" + (i + 1) + " Visual", m.transform, cell(20 + 4 * i, 0));
            visual.AddComponent<ConvertPosition>();
            mp.setup(art(visual, "City-" + (i + 1) + "a-" + (i + 1)));
            mp.rootField = field(20 + 4 * i, 0, m.transform, "Module " + i + " Root");
            field(21 + 4 * i, 0, m.transform, "Module " + i + " Second");
            if (i == 2) field(20 + 4 * i, 1, m.transform, "Module " + i + " Negative").gameObject.AddComponent<NegativeModuleField>();
        }
        // Registered before the placeholders are replaced and before ModuleMaster is added.
        Resources.assets["City"] = new List<Object> { sprite("City-x-1-a"), sprite("City-x-1-b"), sprite("City-x-2-a") };
        EditorGrid.replaceFields_withPlaceholders(placeholders);
        obj("ModuleMaster").AddComponent<ModuleMaster>();
        obj("DPI").AddComponent<TextMesh>().gameObject.AddComponent<DetectDPI>();
        AudioSource track = obj("Music Track").AddComponent<AudioSource>();
        track.clip = clip("music demo");
        track.loop = true;
        track.Play();
        // The track's clip lasts 0.5 s, so a start time of 0.25 falls in its middle.
        track.gameObject.AddComponent<PlayBackground_TEMP>().startTime = 0.25f;

        ScreenshotMachine machine = obj("ScreenshotMachine").AddComponent<ScreenshotMachine>();
        machine.mid = Field.getField(new Vector2(1, 2));
        machine.outter = new List<Field> { Field.getField(new Vector2(1, 1)), Field.getField(new Vector2(1, 3)) };
        // Three colors, six directions and two poses give 36 placeholder objects, named by the
        // machine and parked off-screen at x -2000.
        foreach (string c in new[] { "red", "blue", "yellow" })
        {
            for (int d = 1; d < 7; d++)
            {
                art(obj(machine.getStanding(c, d), null, new Vector3(-2000, 0, 0)), "pose");
                art(obj(machine.getSitting(c, d), null, new Vector3(-2000, 0, 0)), "pose");
            }
        }
    }

    /// <summary>Gamepad and touch play on the level board.</summary>
    static void pad()
    {
        camera(new Vector3(400, 50, -1000));
        data();
        lanes(6);
        makeCharacter("Red", "red", cell(0, 0), 1, false);
        makeCharacter("Blue", "blue", cell(1, 0), 1, false);
        makeCharacter("Purple", "purple", cell(3, 1), 1, false);
        // With lanes(6), (5,0) is the last field of lane 0; it is found through field()'s default
        // name.
        Field end = GameObject.Find("Field 5,0").GetComponent<Field>();
        end.canStay = false;
        // The exit point is at (4,1), the last field of lane 1 when the length is 6.
        GameObject exitPoint = obj("ExitPoint", null, cell(4, 1));
        exitPoint.AddComponent<ConvertPosition>();
        exitPoint.AddComponent<CreateExitPoint>().cantStayField = end;
        ControlerInput pad = obj("Gamepad").AddComponent<ControlerInput>();
        pad.move = true;
        pad.text1 = obj("PadText1").AddComponent<TextMesh>();
        pad.text2 = obj("PadText2").AddComponent<TextMesh>();
        pad.text3 = obj("PadText3").AddComponent<TextMesh>();
        pad.text4 = obj("PadText4").AddComponent<TextMesh>();
        obj("Touch").AddComponent<Swipe>();
    }
}
