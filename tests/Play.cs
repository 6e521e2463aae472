/*
 * Base for every test class. The constructor returns the game's static collections, the platform
 * and the Steam stats to a fresh state, and the helpers load scenes, run text commands and find
 * objects by name. Parallel runs are turned off for the whole assembly, because all tests share
 * these statics and one engine.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player's scenes afresh, with the game's static state as a new process has it.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        // xUnit creates a new instance for each test, so this reset runs before every test.
        TitleCard.visitedLevels.Clear();
        SteamStatsAndAchievements.unlockTheseAchievements.Clear();
        SteamStatsAndAchievements.storeTheseStats.Clear();
        SynchAnimation.animObjects.Clear();
        SynchAnimation.deleteChars.Clear();
        SynchAnimation.createChars.Clear();
        PlaySound.currentPlayingIndex = -1;
        DebugLayouter.messages.Clear();
        Application.platform = RuntimePlatform.LinuxPlayer;
        // Registering the scenes after the statics are cleared lets Engine.Load find them by
        // number.
        Scenes.Register();
        SteamUserStats.ResetAllStats(true);
    }

    protected static void start(int scene)
    {
        Engine.Load(scene);
        // The engine runs on after the load so the scene's start-up has happened before a test
        // looks at it.
        Commands.Frames(Commands.frameTime);
    }

    /// <summary>Starts a level and continues its title card.</summary>
    protected static void level(int scene)
    {
        start(scene);
        // 2.2 s is the time the tests allow for the card to clear before they send moves.
        run("click ContinueButton", "wait 2.2");
    }

    protected static void run(params string[] commands)
    {
        foreach (string c in commands) Commands.Run(c);
    }

    protected static T find<T>(string name)
    {
        return Commands.Find(name).GetComponent<T>();
    }

    protected static Navigator_New nav(string name)
    {
        return find<Navigator_New>(name);
    }

    protected static string cell(string name)
    {
        ConvertPosition p = find<ConvertPosition>(name);
        // This returns the cell as "A,B", for example "1,-2", the same form the field names in
        // click commands use.
        return p.A_ + "," + p.B_;
    }

    protected static string[] colors()
    {
        // Sorting makes the result independent of object order, so tests can compare it with a
        // fixed alphabetical array.
        return Object.FindObjectsOfType<Character>().Select(c => c.getColor()).OrderBy(c => c).ToArray();
    }

    protected static void noErrors()
    {
        // The test fails if Engine.exceptions holds any entry.
        Assert.Empty(Engine.exceptions);
    }
}
