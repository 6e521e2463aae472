using UnityEngine;
using Steamworks;

/// <summary>
/// Starts Steam once and is kept across scene loads; a second copy destroys itself. Once Steam is
/// up it starts the stats and the debug display beside it, and runs Steam's callbacks every frame.
/// </summary>
public class SteamManager : MonoBehaviour
{
    private static SteamManager instance;

    public static bool Initialized
    {
        get { return instance != null && instance.initialized; }
    }

    private bool initialized;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        initialized = SteamAPI.Init();
        if (!initialized) return;
        GetComponent<SteamStatsAndAchievements>().lateStart();
        GetComponent<SteamDebugDisplay>().lateStart();
    }

    void Update()
    {
        if (initialized)
        {
            SteamAPI.RunCallbacks();
        }
    }

    void OnDestroy()
    {
        if (instance != this) return;
        if (initialized)
        {
            SteamAPI.Shutdown();
        }
        instance = null;
    }
}
