/*
 * Covers setting up a level and leaving it: where characters start and their colours, the title
 * card, the end sequence through the exits, and the achievements and stats this records. finish()
 * holds the moves the tests use to trigger the end sequence, run after the title card has been
 * continued.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>Level set-up, the title card, exits and the end screen.</summary>
public class LevelTests : Play
{
    static void finish()
    {
        // Red walks onto 7,0 and Yellow onto 6,1. The waits let both walks finish before the
        // caller checks the end sequence.
        run("click Red", "click Field 7,0", "wait 3", "click Yellow", "click Field 6,1", "wait 2.5");
    }

    [Fact]
    public void DataSetsTheLevelUp()
    {
        start(1);
        run("wait 0.2");
        Assert.Equal("0,0", cell("Red"));
        // A character's transform is expected 30 units nearer the camera on z than the world
        // position of its cell.
        Assert.Equal(ConvertPosition.converGridToWorld(0, 0) + new Vector3(0, 0, -30), find<Transform>("Red").position);
        Assert.Equal("red", find<Character>("Red").getColor());
        Assert.Equal("blue", find<Character>("Blue").getColor());
        // The ColorSetter object should be gone once set-up has run, and the animator should
        // already use the red controller.
        Assert.Null(Commands.Find("Red ColorSetter"));
        Assert.Equal("red", find<Animator>("Red Visual").runtimeAnimatorController.name);
        Assert.Equal(5, find<Field>("Field 1,0").next.Count);
        Assert.Equal("red_idle_0", find<Animator>("RedBridge Visual").state);
        Assert.Equal("Blue Wall Idle T0", find<Animator>("BlueWall Top").state);
        Assert.Equal(find<Field>("BoatStart"), find<Boat>("Boat").currentField);
        Torch exit = find<Torch>("Exit1");
        Assert.Equal(5, exit.direc);
        // The exit's field sprite is hidden, and its trigger points at the Exit1 torch.
        Assert.False(find<SpriteRenderer>("Field 7,0").enabled);
        Assert.Equal(exit, find<TriggerInteractive>("Field 7,0").triggered);
        Assert.Equal(find<Sauger>("GreenSucker"), find<TriggerInteractive>("Field 4,2").triggered);
        // Loading level 1 is expected to set the MaxLevel stat to 1.
        Assert.True(SteamUserStats.GetStat("MaxLevel", out int max) && max == 1);
        noErrors();
    }

    [Fact]
    public void TheTitleCardShowsOnTheFirstVisitOnlyAndContinueEnablesPlay()
    {
        start(1);
        TitleCard card = Object.FindObjectOfType<TitleCard>();
        // At 2.5 s the card's continue button is fully shown but navigation is still locked. The
        // hint stays hidden until Continue.
        run("wait 2.5");
        Assert.False(card.enableNavigation);
        Assert.Equal(1f, card.continueButton.color.a);
        // The title text wraps Environment.NewLine in TextMeshPro line-height tags, so the
        // expected string follows the platform's line ending.
        Assert.Equal("Chapter \"one\"<line-height=140%>" + System.Environment.NewLine + "<line-height=100%>", card.textMeshController.titleCardMesh.text);
        Assert.Equal("Chapter 1", card.textMeshController.actNumberMesh.text);
        Assert.Equal(0f, find<SpriteRenderer>("Hint").color.a);
        run("click ContinueButton", "wait 0.1");
        Assert.True(card.enableNavigation);
        run("wait 1.5");
        Assert.Equal(1f, find<SpriteRenderer>("Hint").color.a);
        Assert.Equal(0f, card.continueButton.color.a);
        // Restarting from the menu reloads level 1 without the card blocking play: navigation is
        // on at once and the hint is visible, because level 1 has already been visited.
        run("key Escape", "wait 0.5", "click RestartSprite", "wait 1");
        Assert.Equal(1, Util.loadedLevel());
        Assert.True(Object.FindObjectOfType<TitleCard>().enableNavigation);
        Assert.Equal(1f, find<SpriteRenderer>("Hint").color.a);
        noErrors();
    }

    [Fact]
    public void FilledExitsFlyTheCharactersOffAndLoadTheNextLevel()
    {
        level(1);
        finish();
        Assert.True(Torch.isInEndSequence());
        // Every navigator is expected to enter the fly state.
        Assert.All(Object.FindObjectsOfType<Navigator_New>(), n => Assert.Contains(Navigator_New.State.fly, n.states));
        run("wait 2");
        Assert.StartsWith("Red flying", find<Animator>("Red Visual").state);
        run("wait 5");
        // About seven seconds after finish() the next level, 2, is loaded. Level 1 does not grant
        // NOREJECT here even without a reject.
        Assert.Equal(2, Util.loadedLevel());
        Assert.DoesNotContain("NOREJECT", SteamUserStats.achieved);
        noErrors();
    }

    [Fact]
    public void ALaterLevelWithoutRejectUnlocksNorejectAndTheEndScreenFinishedgame()
    {
        level(2);
        finish();
        run("wait 0.1");
        // NOREJECT is expected 0.1 s after a reject-free finish of level 2.
        Assert.Contains("NOREJECT", SteamUserStats.achieved);
        run("wait 4.8");
        // The end screen, scene 3, follows and stores FINISHEDGAME. One second later it leads on
        // to scene 0.
        Assert.Equal(3, Util.loadedLevel());
        Assert.Contains("FINISHEDGAME", SteamUserStats.achieved);
        Assert.Contains("NOREJECT", SteamUserStats.achieved);
        run("wait 1");
        Assert.Equal(0, Util.loadedLevel());
        Assert.True(SteamUserStats.GetStat("MaxLevel", out int max) && max == 1);
        noErrors();
    }

    [Fact]
    public void TheEndScreenStartedAloneStoresFinishedgame()
    {
        start(3);
        run("wait 0.2");
        Assert.Contains("FINISHEDGAME", SteamUserStats.achieved);
        noErrors();
    }

    [Fact]
    public void ARejectOnALaterLevelKeepsNorejectLocked()
    {
        level(2);
        // A single red-bridge reject by Blue before finishing is enough to keep NOREJECT locked.
        run("click Blue", "click Field 1,-2", "wait 2");
        finish();
        run("wait 0.1");
        Assert.DoesNotContain("NOREJECT", SteamUserStats.achieved);
    }
}
