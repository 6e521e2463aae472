/*
 * Level 1 scenarios for the character controller: selecting by click, walking a path to a clicked
 * field, combining by right-click and splitting. Every character made by a merge or split is named
 * Character(Clone), so when there are several the tests pick one with an @1 or @2 suffix.
 */
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>Selecting, walking, combining and splitting characters in level 1.</summary>
public class NavigatorTests : Play
{
    [Fact]
    public void AClickSelectsTheCharacterSendsTheOtherToSleepAndASecondClickUnselects()
    {
        level(1);
        run("click Red", "wait 0.5");
        Assert.Equal(nav("Red"), Data.d.currentlySelected);
        // The selected character plays its idle animation, and once another is selected it
        // switches to the variant ending in _S.
        Assert.Equal("red_idle1_A", find<Animator>("Red Visual").state);
        run("click Blue", "wait 0.5");
        Assert.Equal(nav("Blue"), Data.d.currentlySelected);
        Assert.Equal("red_idle1_A_S", find<Animator>("Red Visual").state);
        // Clicking the selected character again leaves nothing selected.
        run("click Blue", "wait 0.5");
        Assert.Null(Data.d.currentlySelected);
        noErrors();
    }

    [Fact]
    public void NothingIsSelectedWhileTheTitleCardIsUp()
    {
        start(1);
        // Without Continue on the title card, a click on a character selects nothing.
        run("click Red", "wait 0.5");
        Assert.Null(Data.d.currentlySelected);
    }

    [Fact]
    public void TheSelectedCharacterWalksTheShortestPathToAClickedField()
    {
        level(1);
        // At 0.4 s Yellow is still on 1,1 but its first state is already move. By 1.6 s it stands
        // on 4,1 and is listed in that field's navigators.
        run("click Yellow", "click Field 4,1", "wait 0.4");
        Assert.Equal("1,1", cell("Yellow"));
        Assert.Equal(Navigator_New.State.move, nav("Yellow").states[0]);
        run("wait 1.2");
        Assert.Equal("4,1", cell("Yellow"));
        Assert.Equal(find<Field>("Field 4,1"), nav("Yellow").currentField);
        Assert.Contains(nav("Yellow"), find<Field>("Field 4,1").navigatorsNew);
        Assert.Equal("yellow_idle1_A", find<Animator>("Yellow Visual").state);
        noErrors();
    }

    [Fact]
    public void AFieldThatCannotBeStayedOnIsLeftForItsExitPoint()
    {
        start(5);
        // Field 5,0 cannot be stayed on, so Blue is expected to end on 4,1.
        run("click Blue", "click Field 5,0", "wait 2");
        Assert.Equal("4,1", cell("Blue"));
        noErrors();
    }

    [Fact]
    public void AFieldThatStopsMovementIsNotWalked()
    {
        level(1);
        // Field 2,3 stops movement while the remote bridge is inactive, so Blue is expected on 2,0
        // with no buffered input.
        run("click Blue", "click Field 2,3", "wait 1");
        Assert.Equal("2,0", cell("Blue"));
        Assert.Null(nav("Blue").inputBuffer);
    }

    [Fact]
    public void RedAndBlueCombineIntoPurple()
    {
        level(1);
        // Blue steps to 1,0 next to Red. Red is then selected and right-clicking Blue merges them
        // into a purple on 1,0, which is selected and is the only navigator on that field.
        run("click Blue", "click Field 1,0", "wait 1", "click Red", "wait 0.5", "rclick Blue", "wait 2");
        Assert.Equal(new[] { "purple", "white", "yellow" }, colors());
        Character purple = find<Character>("Character(Clone)");
        Assert.Equal("1,0", cell("Character(Clone)"));
        Assert.Equal(purple.GetComponent<Navigator_New>(), Data.d.currentlySelected);
        Assert.Equal(new[] { purple.GetComponent<Navigator_New>() }, find<Field>("Field 1,0").navigatorsNew);
        noErrors();
    }

    [Fact]
    public void PairsThatCannotMergeStayAsTheyAre()
    {
        level(1);
        // This adds an extra purple character on 1,1 before play starts.
        Data.createCharacter("purple", find<Field>("Field 1,1").transform.position, false, 1, null);
        run("click Red", "click Field 1,0", "wait 1", "click White", "click Field 2,1", "wait 1");
        // White cannot merge with Blue, and below the purple cannot merge with Red or with Yellow,
        // so all five colours stay and the purple remains available.
        run("rclick Blue", "wait 2");
        run("click Character(Clone)", "wait 0.5", "rclick Red", "wait 2", "rclick Yellow", "wait 2");
        Assert.Equal(new[] { "blue", "purple", "red", "white", "yellow" }, colors());
        Assert.True(nav("Character(Clone)").isAvailable());
        noErrors();
    }

    [Fact]
    public void PurpleSplitsIntoRedAndBlueOnAFreeNeighbour()
    {
        level(1);
        run("click Blue", "click Field 1,0", "wait 1", "click Red", "wait 0.5", "rclick Blue", "wait 2");
        // Right-clicking the selected purple splits it. A character stays on 1,0, and the red part
        // goes to the free neighbour 2,0 and takes the selection.
        run("rclick Character(Clone)", "wait 2");
        Assert.Equal(new[] { "blue", "red", "white", "yellow" }, colors());
        Assert.Equal("1,0", cell("Character(Clone)@1"));
        Assert.Equal("2,0", cell("Character(Clone)@2"));
        Assert.Equal("red", find<Character>("Character(Clone)@2").getColor());
        Assert.Equal(find<Navigator_New>("Character(Clone)@2"), Data.d.currentlySelected);
        noErrors();
    }

    [Fact]
    public void ASplitSkipsANeighbourThatAGateHandles()
    {
        level(1);
        // Yellow on 2,1 merges with Blue, then splits. The split part is expected on 3,0 and never
        // on the gate neighbour 3,-1.
        run("click Yellow", "click Field 2,1", "wait 1.5", "rclick Blue", "wait 2.5", "rclick Character(Clone)", "wait 2.5");
        Assert.Equal(new[] { "blue", "red", "white", "yellow" }, colors());
        Assert.Equal("3,0", cell("Character(Clone)@2"));
        Assert.Empty(find<Field>("Field 3,-1").navigatorsNew);
        noErrors();
    }

    [Fact]
    public void TheFifthSelectionWithNoStepBetweenQueuesMultiselection()
    {
        level(1);
        // Red makes a move first, so the later selections follow a step and contain none between
        // them.
        run("click Red", "wait 0.5", "click Field 1,0", "wait 1");
        // Four selections in a row must not yet queue MULTISELECTION. The fifth, Blue, below is
        // expected to set it.
        run("click Blue", "wait 0.5", "click Yellow", "wait 0.5", "click White", "wait 0.5", "click Red", "wait 0.5");
        Assert.DoesNotContain("MULTISELECTION", SteamStatsAndAchievements.unlockTheseAchievements);
        run("click Blue", "wait 0.5");
        Assert.True(SteamUserStats.GetAchievement("MULTISELECTION", out bool done) && done);
    }
}
