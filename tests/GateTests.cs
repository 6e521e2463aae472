/*
 * Level 1 scenarios for the gates: the red bridge, the blue wall, the boat, the remote bridge and
 * the green sucker. Each test continues the title card through the shared base, sends clicks and
 * waits as text commands, then reads grid cells, animator states and achievement flags. Nothing
 * but the wait commands moves time forward, so each assertion depends on the seconds run since the
 * click before it.
 */
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>Bridges, walls, the boat, remote bridges and the sucker in level 1.</summary>
public class GateTests : Play
{
    [Fact]
    public void TheRedBridgeRejectsBlueAndLetsRedThrough()
    {
        level(1);
        // Field 1,-2 lies beyond the red bridge, and after only 0.5 s Blue is expected to be in
        // its reject animation.
        run("click Blue", "click Field 1,-2", "wait 0.5");
        Assert.Contains(Navigator_New.State.rejectAnimation, nav("Blue").states);
        Assert.Equal("red bridge block 1", find<Animator>("RedBridge Visual").state);
        // One more second lets the reject finish. Blue is expected on 1,0 with nothing left in its
        // input buffer, so the refused target is not kept.
        run("wait 1");
        Assert.Equal("1,0", cell("Blue"));
        Assert.Null(nav("Blue").inputBuffer);
        run("wait 1", "click Red", "click Field 1,-2", "wait 1.5");
        Assert.Equal("1,-2", cell("Red"));
        Assert.Equal(20f, find<Field>("Field 1,-1").heigth);
        noErrors();
    }

    [Fact]
    public void TheBlueWallRejectsBlueAndLetsRedThrough()
    {
        level(1);
        // The wall is expected to stop Blue on 2,0, short of the clicked 3,-2.
        run("click Blue", "click Field 3,-2", "wait 1");
        Assert.Equal("2,0", cell("Blue"));
        Assert.Equal("BlueWallBlock_0_T", find<Animator>("BlueWall Top").state);
        run("wait 0.5", "click Red", "click Field 3,-2", "wait 2.5");
        Assert.Equal("3,-2", cell("Red"));
        noErrors();
    }

    [Fact]
    public void TheThirdRejectInARowByOneGateUnlocksMultireject()
    {
        level(1);
        // Two rejects by the red bridge bring the counter to 2. A reject by a different gate, the
        // wall at 3,-2, then starts the count again at 1 instead of raising it to 3.
        run("click Blue", "click Field 1,-2", "wait 2", "click Field 1,-2", "wait 2");
        Assert.Equal(2, AchievementUnlocker.a.rejectSequenceCount);
        run("click Field 3,-2", "wait 2");
        Assert.Equal(1, AchievementUnlocker.a.rejectSequenceCount);
        // Two more wall rejects make three in a row by that one gate, and the test expects that
        // run to set MULTIREJECT.
        run("click Field 3,-2", "wait 2", "click Field 3,-2", "wait 2");
        Assert.True(SteamUserStats.GetAchievement("MULTIREJECT", out bool done) && done);
    }

    [Fact]
    public void TheBoatCarriesFromItsDockedSideOnlyAndRefusesTwoColours()
    {
        level(1);
        Boat boat = find<Boat>("Boat");
        // Blue and Red merge on 1,0. The result is the only object named Character(Clone), and the
        // cell lookups below rely on that.
        run("click Blue", "click Field 1,0", "wait 1", "click Red", "wait 0.5", "rclick Blue", "wait 2");
        // The two-colour character is expected to halt at 4,0 instead of reaching 5,-3 across the
        // water.
        run("click Field 5,-3", "wait 2");
        Assert.Equal("4,0", cell("Character(Clone)"));
        run("click Yellow", "click Field 5,-3", "wait 3");
        Assert.Equal("5,-3", cell("Yellow"));
        // Carrying Yellow leaves the boat at its second field.
        Assert.Equal(boat.secondField, boat.currentField);
        // White then targets the boat from the other side, and should end on neither boat field
        // with no buffered input.
        run("click White", "click BoatSecond", "wait 3");
        Assert.DoesNotContain(nav("White").currentField, boat.getFields());
        Assert.Null(nav("White").inputBuffer);
        Assert.Equal(3, find<SoundDisplay>("SoundDisplay").played);
        noErrors();
    }

    [Fact]
    public void TheRemoteBridgeConnectsOnlyWhileItsButtonIsFilled()
    {
        level(1);
        Field bridgeField = find<Field>("Field 2,2");
        // Yellow standing on 1,1 fills the button, so the bridge field 2,2 no longer stops
        // movement and Red can walk across to 2,3.
        run("click Yellow", "click Field 1,1", "wait 1");
        Assert.True(find<RemoteButton>("RemoteButton").filled);
        Assert.False(bridgeField.stopInMovementtt);
        Assert.Equal("RemoteBridge activate 1", find<Animator>("RemoteBridge Visual").state);
        run("click Red", "click Field 2,3", "wait 2");
        Assert.Equal("2,3", cell("Red"));
        // After Yellow walks off to 0,1 and 2.5 s pass, the bridge should be inactive and blocking
        // again.
        run("click Yellow", "click Field 0,1", "wait 2.5");
        Assert.False(find<RemoteBridge>("RemoteBridge").currentlyActive);
        Assert.True(bridgeField.stopInMovementtt);
        Assert.Equal("RemoteBridge idle inactive 1", find<Animator>("RemoteBridge Visual").state);
        noErrors();
    }

    [Fact]
    public void MergingAwayFromTheRemoteButtonEmptiesItAndDisconnectsTheBridge()
    {
        level(1);
        // Right-clicking Blue while Yellow is selected merges the two. The merged character ends
        // on 2,0, off the button, so the button empties just as if Yellow had walked away.
        run("click Yellow", "click Field 1,1", "wait 1.5", "rclick Blue", "wait 2.5");
        Assert.Equal("2,0", cell("Character(Clone)"));
        Assert.False(find<RemoteButton>("RemoteButton").filled);
        Assert.False(find<RemoteBridge>("RemoteBridge").currentlyActive);
        noErrors();
    }

    [Fact]
    public void TheSuckerColoursWhiteAndWhitensItsOwnColour()
    {
        level(1);
        // White walks into the green sucker. It comes out green, stands on 4,2 and keeps the
        // selection.
        run("click White", "click GreenSucker", "wait 3");
        Character green = find<Character>("Character(Clone)");
        Assert.Equal("green", green.getColor());
        Assert.Equal("4,2", cell("Character(Clone)"));
        Assert.Equal(green.GetComponent<Navigator_New>(), Data.d.currentlySelected);
        // Stepping out to 4,1 and back in is expected to make it white again, so no green is left
        // among the colours.
        run("click Field 4,1", "wait 1", "click GreenSucker", "wait 3");
        Assert.Equal(new[] { "blue", "red", "white", "yellow" }, colors());
        // A Blue character that enters is expected to keep its own colour.
        run("click Blue", "click GreenSucker", "wait 3");
        Assert.Equal("4,2", cell("Blue"));
        Assert.Equal("blue", find<Character>("Blue").getColor());
        noErrors();
    }
}
