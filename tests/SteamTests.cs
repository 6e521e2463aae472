/*
 * Exercises the static SteamStatsAndAchievements interface: stat requests that answer a
 * SceneLoader, queued achievement unlocks and stat stores that empty once handled, and a hidden
 * debug overlay. Each test starts a scene through Play, advances frames with run, and reads the
 * results back through SteamUserStats, the static queues or GUILayout.shown.
 */
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>Stats and achievements through SteamManager and the Steam stand-in.</summary>
public class SteamTests : Play
{
    [Fact]
    public void StatRequestsAreAnsweredOnceTheStatsArriveAndFailWithoutAnInstance()
    {
        SteamUserStats.SetStat("MaxLevel", 2);
        start(0);
        SceneLoader loader = find<SceneLoader>("SceneLoader");
        // Before the stats arrive there is no load operation; 0.2 s later the loader is preloading
        // the stored level 2 without activating it.
        Assert.Null(loader.sceneLoadOperation);
        run("wait 0.2");
        Assert.Equal(2, loader.loadedIndex);
        Assert.False(loader.sceneLoadOperation.allowSceneActivation);

        SteamStatsAndAchievements steam = Object.FindObjectOfType<SteamStatsAndAchievements>();
        // A request made while the instance exists, which is then destroyed before the next frame,
        // is still answered, but with index 1 instead of the stored 2.
        loader.loadedIndex = 0;
        SteamStatsAndAchievements.requestStats(loader);
        Object.Destroy(steam.gameObject);
        run("wait 0.1");
        Assert.Equal(1, loader.loadedIndex);
        loader.loadedIndex = 0;
        // With no instance left, the request sets index 1 at once, without waiting a frame, and
        // SteamManager reports not initialized.
        SteamStatsAndAchievements.requestStats(loader);
        Assert.Equal(1, loader.loadedIndex);
        Assert.False(SteamManager.Initialized);
    }

    [Fact]
    public void AnUnlockIsStoredConfirmedAndDroppedFromTheQueue()
    {
        level(1);
        SteamStatsAndAchievements.st.UnlockAchievement("MULTIREJECT");
        // An unlock is first only queued by name; one frame later it is stored in Steam and
        // removed from the queue.
        Assert.Contains("MULTIREJECT", SteamStatsAndAchievements.unlockTheseAchievements);
        run("wait 0.1");
        Assert.Empty(SteamStatsAndAchievements.unlockTheseAchievements);
        Assert.True(SteamUserStats.GetAchievement("MULTIREJECT", out bool done) && done);
        Assert.Equal(4, SteamStatsAndAchievements.st.possible_achievements.Count);
    }

    [Fact]
    public void MaxLevelAndIntroSeenReachTheirGetters()
    {
        level(1);
        SteamStatsAndAchievements.SetMaxLevel_(7);
        SteamStatsAndAchievements.SetIntroSeen();
        run("wait 0.1");
        Assert.Equal(7, SteamStatsAndAchievements.st.GetLevel());
        Assert.Equal(1, SteamStatsAndAchievements.st.GetIntroSeen());
        // The empty store queue shows that both pending stat writes were flushed within the frame.
        Assert.Empty(SteamStatsAndAchievements.storeTheseStats);
    }

    [Fact]
    public void TheOverlayOpensWithSAndOHeldAndPPressedAndItsButtonsWork()
    {
        level(1);
        // P with only S held does nothing; the overlay opens only when S and O are both held as P
        // is pressed.
        run("hold S", "key P", "wait 0.1");
        Assert.DoesNotContain("maxLevel: 1", GUILayout.shown);
        run("hold O", "key P", "release S", "release O", "wait 0.1");
        Assert.Contains("maxLevel: 1", GUILayout.shown);
        Assert.Contains("introSeen: 0", GUILayout.shown);
        // Each gui step clicks an overlay button by its label, and the new value shows after one
        // frame.
        run("gui Set maxLv 2", "wait 0.1", "gui Set intro seen", "wait 0.1");
        Assert.Contains("maxLevel: 2", GUILayout.shown);
        Assert.Contains("introSeen: 1", GUILayout.shown);
        // Resetting achievements also clears introSeen back to 0.
        run("gui Reset Achievements", "wait 0.1");
        Assert.Contains("introSeen: 0", GUILayout.shown);
        run("gui Set maxLv 1", "wait 0.1");
        Assert.Contains("maxLevel: 1", GUILayout.shown);
    }
}
