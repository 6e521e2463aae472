/*
 * Holds scene-wide settings and prefabs, and its Start drives the whole level setup. Start stores
 * itself in the static d, spawns the persistent helpers and requests Steam stats. It then calls
 * lateStart on the level's components in a fixed order, so later steps can use positions and
 * neighbours set by earlier ones. Static helpers turn level names into indices and act numbers,
 * create characters at runtime and route menu, debug and right-click input.
 */
using UnityEngine;
using System.Collections.Generic;

public class Data : MonoBehaviour, StatRequester {
    /// <summary>
    /// Ascending level indices where a new act begins. getActNumber relies on this order.
    /// </summary>
    private static List<int> musicChangeOn = new List<int> { 1, 8, 13, 17, 22, 29, 36 };

    static public bool soundEnabled = false;
    public GameObject textMeshPrefab;
    public GameObject containedByDefault;
    public GameObject mainMenuClosed;

    public bool enableCharacterHover = true;
    public bool enableTitleCards = true;
    public static bool steamFailed = false;

    /// <summary>
    /// Joins every digit in the name onto a leading "0", so "Level12b" parses "012" as 12. A name
    /// with no digits parses "0" as 0, and "a1b2" gives 12. A digit run too long for an int makes
    /// int.Parse throw.
    /// </summary>
    public static int getLevelIndex(string levelName) {
        string nr = "0";
        foreach (char c in levelName.ToCharArray()) {
            if (char.IsDigit(c)) {
                nr += c;
            }
        }
        return int.Parse(nr);
    }

    /// <summary>
    /// Takes the last act whose start index is not above the level index. Index 15 matches 1, 8 and
    /// 13, so onAct is 2 and act 3 is returned. Index 0 matches nothing and gives 0, and 40 gives
    /// 7.
    /// </summary>
    public static int getActNumber(string levelName) {
        int ind = getLevelIndex(levelName);
        int onAct = -1;
        for (int i = 0; i < musicChangeOn.Count; i++) {
            if (musicChangeOn[i] <= ind) {
                onAct = i;
            }
        }

        return onAct + 1;
    }

    public SteamStatsAndAchievements steamManager;
    public GameObject xboxInput;
    public GameObject combineButtonNotice;
    public TitleCard tilteCardPrefab;

    public Shader blurShader;

    /// <summary>
    /// Set in Start. createCharacter reads its prefab and selection state through this reference.
    /// </summary>
    static public Data d;

    public Character character;

    public Material[] characterColors;

    public bool enableSound = false;
    public bool disableMusic = false;

    public List<RuntimeAnimatorController> characterControllers;
    public bool enableDev = false;
    public bool enableCons = false;

    //piping these from inputs-blueprints into the dataobj, because its universal and from there I pipe it into any class that needs it
    public Navigator_New currentlySelected_;
     public Navigator_New currentlySelected {
         get {
             return currentlySelected_;
         }

         set {
             currentlySelected_ = value;
         }
    }

    public GameObject mainMenuPrefab;

    public bool forceRetina = false;

    /// <summary>
    /// Returns the first camera whose GameObject name contains "Main", or null if none does. The
    /// blur clone is named "OverBlur_cam", so it never matches.
    /// </summary>
    public static Camera mainCam() {
        var cams = FindObjectsOfType<Camera>() ;
        foreach (var cam in cams) {
            if (cam.gameObject.name.Contains("Main"))
                return cam;
        }
        return null;
    }
    

    /// <summary>
    /// Builds a character from d's prefab. Colour and position are set before lateStart, and
    /// ConvertPosition starts before the navigator. The character then enters the field it lands
    /// on, which runs that field's Interactive enter hooks.
    /// </summary>
    public static Character createCharacter(string color, Vector3 position, bool selected, int direc, Field destination) {
        Character character = Instantiate(d.character);
        Navigator_New navi = character.GetComponentInChildren<Navigator_New>();

        character.initialColor = color;
        character.transform.position = position;
        character.lateStart();
        character.updateRenderer();
        character.GetComponent<ConvertPosition>().lateStart();
        navi.lateStart(false);

        navi.direction = direc;

        //force selected auf false wenn ein other character bereits selecteded ist
        bool doMotionAnimation = true;
        // If another character is already selected, the new one is unselected without the motion
        // animation.
        if (d.currentlySelected != null && selected) {
            selected = false;
            doMotionAnimation = false;
        }

        if (selected) {
            navi.select(doMotionAnimation);
            navi.moveInput(destination);
        } else {
            navi.unSelect(doMotionAnimation);
        }

        Field field = character.GetComponent<ConvertPosition>().findField();
        Interactive inter = field.GetComponent<Interactive>();
        if (inter) {
            inter.fieldEnter_Start(character, field);
            inter.fieldEnter_End(character,field);
        }

        return character;
    }


    /// <summary>
    /// Counts as retina only above 280 dpi. A dpi of 0 gives false.
    /// </summary>
    static bool deviceIsRetina() {
        return (Screen.dpi > 280);
    }

    public bool isRetinaMode() {
        return deviceIsRetina() || forceRetina; 
    }

    public static float blackSpriteMediumAlphaDefault = 0.65f;

    /// <summary>
    /// d is set first because later steps, such as createCharacter and CamSizeUpdate, look this
    /// object up. The order of the lateStart loops matters: positions come before field neighbours,
    /// and neighbours before characters, navigators and exit points.
    /// </summary>
    public void Start() {
        d = this;

        Instantiate(containedByDefault);
        //give others a gameObject that must exist, unless the game would crash in abscence of the gameObject
        gameObject.AddComponent<MouseControl>();

        //create children
        if (FindObjectOfType<SteamManager>() == null && !steamFailed) {
            // Spawned only when no SteamManager exists and Steam has not failed. receiveSteamStats
            // later stores the current level as MaxLevel.
            SteamStatsAndAchievements steam = Instantiate(steamManager);

            DontDestroyOnLoad(steam.gameObject);
            SteamStatsAndAchievements.requestStats(this);
        }
        //update step
        SteamStatsAndAchievements.SetMaxLevel_(Util.loadedLevel());

        foreach (SpriteRenderer sr in FindObjectsOfType<SpriteRenderer>()) {
            if (sr.sprite != null && sr.sprite.name.Contains("screena")) { //screena and shapes are used, now how about code.. 
                sr.enabled = false; //this does not include sprites that are "enabled = false", these are nicely restored when unpausing the game
            }
        }

        PlaySound.enableSound = enableSound;

        Camera.main.gameObject.AddComponent<PreRenderList>();

        var ins = Instantiate(mainMenuClosed);
        ins.transform.position = Vector3.zero;

        var card = Instantiate(tilteCardPrefab);
        card.lateStart();

        Application.targetFrameRate = 60;

        QualitySettings.vSyncCount = 1; //should make it to 60fps..

        gameObject.AddComponent<MultiPosiControl>();
        FindObjectOfType<MultiPosiControl>().lateStart();



        // The level index becomes the seed.
        Util.rndSeed = Util.loadedLevel();

        // Shows only the Default and Invisible layers, which leaves OverBlur to the blur camera.
        mainCam().cullingMask = 1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("Invisible");
	
        FindObjectOfType<GridSetup>().setGridSize();

        foreach (var i in FindObjectsOfType<ConvertPosition>()) {
            i.lateStart();
        }

        foreach (var k in FindObjectsOfType<Field>()) {
            k.setNeighbours();
        } 

        foreach (var k in FindObjectsOfType<Character>()) {
            k.lateStart();
        }

        foreach (var i in FindObjectsOfType<Navigator_New>()) {
            i.lateStart(true);
        }

        foreach (var i in FindObjectsOfType<Bridge>()) {
            i.lateStart();
        }

        foreach (var i in FindObjectsOfType<Sauger>()) {
            i.lateStart();
        }

        foreach (var i in FindObjectsOfType<Torch>()) {
            i.lateStart();
        }

        foreach (var i in FindObjectsOfType<RemoteButton>()) {
            i.lateStart();
        }

        foreach (var i in FindObjectsOfType<CreateExitPoint>()) {
            i.lateStart();
        }

        foreach (var i in FindObjectsOfType<Boat>()) {
            i.lateStart();
        }

        foreach (var i in FindObjectsOfType<Field>()) {
            i.lateStart();
        }

        foreach (var i in FindObjectsOfType<ModulePlaceholder>()) {
            if (i != null) {
                foreach (var sr in i.GetComponentsInChildren<SpriteRenderer>()) {
                    sr.color = Color.white;
                }
            }
        }

        foreach (var i in FindObjectsOfType<Torch>()) {
            i.setupVisual();
        }

        SynchAnimation.preRenderStuff(); //needs to be done after simpleidle assets were added
		
        // Positions are converted again, after the visuals are set up, only outside retina mode.
        if (!isRetinaMode()) {
            foreach (var i in FindObjectsOfType<ConvertPosition>()) {
                i.lateStart();
            }
        }

        foreach (var i in FindObjectsOfType<PlaySound>()) {
            i.lateStart();
        }

        KameraFahrtTest key = FindObjectOfType<KameraFahrtTest>();
        if (key) {
            key.lateStart();
        }
    }

    /// <summary>
    /// Loads through the TitleCard when one exists, otherwise loads scene 0 directly. Visited
    /// levels are cleared in both cases.
    /// </summary>
    public static void demoGoFirstLevel() {
        TitleCard t = FindObjectOfType<TitleCard>();
        if (t) {
            t.loadLevel(0);
        } else {
            Application.LoadLevel(0);
        }
        TitleCard.visitedLevels.Clear();
    }

    public void Update() {

        // Holding Shift+O, A or D steps one level back or forward and Escape restarts the demo.
        // That Escape press also reaches handleMainMenuInput in the same frame.
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.O)) {
            if (Input.GetKeyDown(KeyCode.A))
                Application.LoadLevel(Util.loadedLevel() - 1);
            if (Input.GetKeyDown(KeyCode.D))
                Application.LoadLevel(Util.loadedLevel() + 1);

            if (Input.GetKeyDown(KeyCode.Escape))
                demoGoFirstLevel();
        }

        handleMainMenuInput(mainMenuPrefab);
        handleRightMouse();
    }

    /// <summary>
    /// Escape or Space closes an open menu. Otherwise it triggers a UI_OpenMenu, or failing both,
    /// creates the prefab.
    /// </summary>
    public static void handleMainMenuInput(GameObject prefab) {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space)) {
            MainMenu menu = FindObjectOfType<MainMenu>();
            UI_OpenMenu omenu = FindObjectOfType<UI_OpenMenu>();
            if (menu) {
                menu.close();
            } else if (omenu) {
                omenu.trigger();
            } else {
                Instantiate(prefab);
            }
        }

    }

    public void handleRightMouse() {
        // A zero-length ray hits whatever collider lies under the cursor. It is cast every frame,
        // but the clickable is called only on the frame the right button goes down.
        RaycastHit2D h = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (h.collider != null) {

            RightClickable rc = h.collider.gameObject.GetComponent<RightClickable>();
            if (rc != null) {
                if (Input.GetMouseButtonDown(1)) {
                    print(rc.GetType());
                    rc.OnRightMouseDown();
                }
            }
        }

    }

    /// <summary>
    /// Called by the stats object once Steam stats arrive for this requester.
    /// </summary>
    public void receiveSteamStats(SteamStatsAndAchievements stats) {
        stats.SetMaxLv(Util.loadedLevel());
    }

    public void requestFailed() {
    }

    /// <summary>
    /// Needs a SceneLoader in the scene.
    /// </summary>
    public static void loadLevel(int level) {
        FindObjectOfType<SceneLoader>().loadNext(level);
    }

    public static void restartScene() {
        loadLevel(Util.loadedLevel());
    }

}
