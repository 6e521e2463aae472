/*
 * Plays scene 5 with simulated pad buttons, stick axes and touch drags. Some tests set
 * Application.platform before loading, because the input path depends on the platform. The base
 * constructor puts the platform back to Linux before each test.
 */
using UnityEngine;
using Xunit;

/// <summary>Gamepad and touch play in the Pad5 scene.</summary>
public class InputTests : Play
{
    [Fact]
    public void TheGamepadSwapsSelectionWalksWithTheStickAndCombinesOrSplits()
    {
        start(5);
        run("wait 0.5");
        Assert.Equal(nav("Red"), Data.d.currentlySelected);
        run("key JoystickButton3", "wait 0.5");
        Assert.Equal(nav("Blue"), Data.d.currentlySelected);
        // Pushing the stick right for 0.1 s and releasing it moves Blue one cell, to 2,0.
        run("axis JoyX 1", "wait 0.1", "axis JoyX 0", "wait 1");
        Assert.Equal("2,0", cell("Blue"));
        // After two more presses Red is selected again.
        run("key JoystickButton3", "wait 0.5", "key JoystickButton3", "wait 0.5");
        Assert.Equal(nav("Red"), Data.d.currentlySelected);
        // With Red selected, the same stick push now points at Blue, so Blue becomes the combine
        // target and Red does not move.
        run("axis JoyX 1", "wait 0.1", "axis JoyX 0", "wait 1");
        Assert.Equal(nav("Blue"), Object.FindObjectOfType<ControlerInput>().lastCombineTarget);
        // Button 1 combines Red and Blue into a purple. Pressing it again splits one purple back
        // into red and blue.
        run("key JoystickButton1", "wait 2");
        Assert.Equal(new[] { "purple", "purple" }, colors());
        run("key JoystickButton1", "wait 2");
        Assert.Equal(new[] { "blue", "purple", "red" }, colors());
        noErrors();
    }

    [Fact]
    public void AMacPlayerSwapsWithItsOwnPadButton()
    {
        // On macOS the swap is expected from pad button 19 instead of button 3.
        Application.platform = RuntimePlatform.OSXPlayer;
        start(5);
        run("wait 0.5", "key JoystickButton19", "wait 0.5");
        Assert.Equal(nav("Blue"), Data.d.currentlySelected);
    }

    [Fact]
    public void ATouchDragSplitsTheSelectedCharacterOrCombinesWithTheOneDraggedOnto()
    {
        Application.platform = RuntimePlatform.Android;
        start(5);
        // With the platform set to Android, a drag from the selected Purple to an empty field
        // splits it into red and blue.
        run("click Purple", "wait 0.5", "hold mouse Purple", "hold mouse Field 1,1", "release mouse", "wait 2");
        Assert.Equal(new[] { "blue", "blue", "red", "red" }, colors());
        // Dragging from Red onto Blue combines them into purple again.
        run("click Red", "wait 0.5", "hold mouse Red", "hold mouse Blue", "release mouse", "wait 2");
        Assert.Equal(new[] { "blue", "purple", "red" }, colors());
        noErrors();
    }

    [Fact]
    public void TouchIsOffOnTheDesktop()
    {
        start(5);
        // On the default Linux platform no Swipe component is created.
        Assert.Null(Object.FindObjectOfType<Swipe>());
    }
}
