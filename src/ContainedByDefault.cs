/*
 * Runs the per-level setup and keeps one copy of this object alive across scene loads. Start first
 * runs the level-start actions, then checks for another copy. A duplicate destroys itself. The
 * first copy spawns the Steam manager and the frame and is kept through loads.
 */
using UnityEngine;

public class ContainedByDefault : MonoBehaviour {
    public GameObject steamManager;
    public GameObject frame;

    // Use this for initialization
    void Start() {

        defaultActions_everyLevelStart(); //this is just to make sure nothing funny happens when the game is started from within a level instead of index0

        // The level-start actions above run before this check, so a duplicate still adds its blur
        // camera before it removes itself.
        if (FindObjectsOfType<ContainedByDefault>().Length > 1) {
            print("destroyed additional default-object");
            Destroy(gameObject);
            return;
        } else {
            Instantiate(steamManager);
            Resources.UnloadUnusedAssets();

        }

        DontDestroyOnLoad(gameObject);

        Instantiate(frame);
    }

    public static void setupBlurCam() {
        Camera orig = Data.mainCam();
        // The clone draws only the OverBlur layer at depth 5 and clears nothing, so it paints over
        // lower-depth cameras. Its AudioListener is removed so the clone does not add a second
        // listener.
        Camera backgroundBlur = Instantiate(orig);
        string layerName = "OverBlur";
        backgroundBlur.cullingMask = 1 << LayerMask.NameToLayer(layerName);

        backgroundBlur.depth = 5;
        backgroundBlur.clearFlags = CameraClearFlags.Nothing;
        backgroundBlur.name = layerName + "_cam";
        Destroy(backgroundBlur.GetComponent<AudioListener>());
    }

    public static void defaultActions_everyLevelStart() {
        setupBlurCam();

        foreach (var k in FindObjectsOfType<AchievementUnlocker>()) {
            k.defaultActions_everyLevelStart();
        }
    }
}
