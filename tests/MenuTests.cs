/*
 * Exercises the pause menu in levels 1 and 2: opening and closing it with Escape, Space and the
 * on-screen opener, its restart, first-level and quit entries, the disableQuit.txt switch, and the
 * Shift+O level keys. Engine.quit records a quit request, and the test resets it by hand after
 * each check so the next check starts from false.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The pause menu, its buttons and the level keys.</summary>
public class MenuTests : Play
{
    [Fact]
    public void EscapeSpaceAndTheOpenerOpenTheMenuAndItsEntriesCloseIt()
    {
        level(1);
        run("key Escape", "wait 0.5");
        Assert.NotNull(Object.FindObjectOfType<MainMenu>());
        // While the menu is open the opener button is gone. It is expected back once the menu
        // closes.
        Assert.Null(Object.FindObjectOfType<UI_OpenMenu>());
        // Holding the pointer over Continue plays the hover sound on exactly one source.
        run("hold mouse Continue", "wait 0.3", "release mouse");
        Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.clip.name.StartsWith("Interface hover"));
        run("key Space", "wait 0.5");
        Assert.Null(Object.FindObjectOfType<MainMenu>());
        // After the opener click and a Continue click with no wait between them, the menu is still
        // expected to be open. A later Continue click closes it.
        run("click MenuButton", "click Continue", "wait 0.5");
        Assert.NotNull(Object.FindObjectOfType<MainMenu>());
        run("click Continue", "wait 0.5");
        Assert.Null(Object.FindObjectOfType<MainMenu>());
        Assert.NotNull(Object.FindObjectOfType<UI_OpenMenu>());
        noErrors();
    }

    [Fact]
    public void RestartReloadsTheLevelAndFirstLevelGoesToTheStartScreen()
    {
        level(1);
        run("click Red", "click Field 2,1", "wait 1", "key Escape", "wait 0.5", "click Restart", "wait 1");
        Assert.Equal(1, Util.loadedLevel());
        Assert.Equal("0,0", cell("Red"));
        run("key Escape", "wait 0.5", "click FirstLevel", "wait 1");
        Assert.Equal(0, Util.loadedLevel());
        // Going to the first level empties visitedLevels, so the title card is treated as unseen
        // again.
        Assert.Empty(TitleCard.visitedLevels);
        level(1);
        run("key Escape", "wait 0.5", "click FirstLevelSprite", "wait 1");
        Assert.Equal(0, Util.loadedLevel());
        noErrors();
    }

    [Fact]
    public void QuitEndsTheGameAndDisableQuitRemovesItsEntries()
    {
        level(1);
        run("key Escape", "wait 0.5", "click Quit");
        Assert.True(Engine.quit);
        Engine.quit = false;
        run("wait 0.5", "click QuitSprite");
        Assert.True(Engine.quit);
        Engine.quit = false;
        // An empty disableQuit.txt in the working directory is enough. The menu is closed and
        // reopened so its entries are built while the file exists. The finally block deletes the
        // file so later tests see the quit entries.
        File.WriteAllText("disableQuit.txt", "");
        try
        {
            run("key Escape", "wait 0.5", "key Escape", "wait 0.5");
            Assert.Null(Commands.Find("Quit"));
            Assert.Null(Commands.Find("QuitSprite"));
            Assert.NotNull(Commands.Find("Restart"));
        }
        finally
        {
            File.Delete("disableQuit.txt");
        }
    }

    [Fact]
    public void ShiftAndOWithADOrEscapeChangeTheLevel()
    {
        level(2);
        // With LeftShift and O held, A loads the previous level and D the next one, while Escape
        // goes to scene 0.
        run("hold LeftShift", "hold O", "key A", "wait 0.5");
        Assert.Equal(1, Util.loadedLevel());
        run("key D", "wait 0.5");
        Assert.Equal(2, Util.loadedLevel());
        run("key Escape", "wait 1");
        Assert.Equal(0, Util.loadedLevel());
        // Releasing the keys must not load another level.
        run("release O", "release LeftShift", "wait 0.1");
        Assert.Equal(0, Util.loadedLevel());
    }

    [Fact]
    public void ALevelKeyPastTheLastSceneKeepsTheScene()
    {
        start(5);
        // Pressing D on the last scene, 5, keeps scene 5 loaded, which the presence of Purple
        // confirms.
        run("hold LeftShift", "hold O", "key D", "wait 0.5");
        Assert.Equal(5, Util.loadedLevel());
        Assert.NotNull(Commands.Find("Purple"));
        noErrors();
    }
}
