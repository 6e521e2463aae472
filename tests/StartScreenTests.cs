/*
 * Drives the start scene with scripted waits, key presses and clicks through run, then checks the
 * loaded level, the logo and title state, the start button collider and the stored Steam stats.
 * The three cases cover a first launch where the intro cannot be skipped, a later launch where a
 * key skips it and start resumes at the stored level, and the credits hiding and restoring the
 * title screen.
 */
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>The start screen: intro, skip, the start button and the credits.</summary>
public class StartScreenTests : Play
{
    [Fact]
    public void IntroPlaysThroughAndTheStartButtonLoadsLevelOne()
    {
        start(0);
        // With IntroSeen unset, neither Space nor a click five seconds in gets past the intro, so
        // the scene stays at level 0.
        run("wait 5", "key Space", "click StartButton", "wait 1");
        Assert.Equal(0, Util.loadedLevel());
        Assert.False(find<LogoShow>("LogoShow").finished);
        // About fifteen seconds in total lets the intro end on its own; the click then loads level
        // 1 and stores IntroSeen as 1.
        run("wait 9", "click StartButton", "wait 1");
        Assert.Equal(1, Util.loadedLevel());
        Assert.True(SteamUserStats.GetStat("IntroSeen", out int seen) && seen == 1);
        noErrors();
    }

    [Fact]
    public void OnceTheIntroWasSeenAKeySkipsItAndStartResumesAtTheStoredLevel()
    {
        // IntroSeen is set before start so Space can finish the logo, and MaxLevel 2 makes the
        // start button load level 2 instead of 1.
        SteamUserStats.SetStat("IntroSeen", 1);
        SteamUserStats.SetStat("MaxLevel", 2);
        start(0);
        run("wait 0.5", "key Space", "wait 0.5");
        LogoShow logo = find<LogoShow>("LogoShow");
        Assert.True(logo.finished);
        Assert.Equal(1f, logo.title.color.a);
        Assert.True(find<BoxCollider2D>("StartButton").enabled);
        run("click StartButton", "wait 1");
        Assert.Equal(2, Util.loadedLevel());
        noErrors();
    }

    [Fact]
    public void TheCreditsOpenFromTheMenuAndExitBackToTheTitle()
    {
        SteamUserStats.SetStat("IntroSeen", 1);
        start(0);
        run("wait 0.5", "key Space", "wait 1.2", "click StartMenuButton", "wait 0.5", "click StartCredits", "wait 1");
        Assert.NotNull(Object.FindObjectOfType<ExitCredits_Button>());
        Assert.Null(Object.FindObjectOfType<MainMenu>());
        // While the credits are open, the title is fully transparent and the start collider is
        // off, so clicks cannot reach it.
        Assert.Equal(0f, find<SpriteRenderer>("Title##1").color.a);
        Assert.False(find<BoxCollider2D>("StartButton").enabled);
        run("click CreditsExit", "wait 1");
        Assert.Null(Object.FindObjectOfType<ExitCredits_Button>());
        Assert.Equal(1f, find<SpriteRenderer>("Title##1").color.a);
        Assert.True(find<BoxCollider2D>("StartButton").enabled);
        Assert.Equal(1f, find<UnityEngine.UI.Image>("StartMenuButton").color.a);
        // A second round exits only 0.1 s after opening, checking that an early exit still
        // re-enables the start button.
        run("click StartMenuButton", "wait 0.5", "click StartCredits", "wait 0.1", "click CreditsExit", "wait 1");
        Assert.True(find<BoxCollider2D>("StartButton").enabled);
        noErrors();
    }
}
