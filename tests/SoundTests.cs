/*
 * Checks which sounds play: music per act and carried across level loads, footsteps by the surface
 * walked on, the low-pass filter while the menu is open, and the fade of other sounds during the
 * end flight. playing() collects the clip names of sources that are playing at that moment.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>Music by act, footsteps by surface, the menu's low-pass and the fade during the flight.</summary>
public class SoundTests : Play
{
    static string[] playing()
    {
        return Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name).ToArray();
    }

    [Fact]
    public void MusicIsKeptWithinAnActAndChangesWithTheAct()
    {
        // IntroSeen is set to 1 before scene 0 loads. The start-screen steps below, Space and then
        // StartButton, lead into level 1.
        SteamUserStats.SetStat("IntroSeen", 1);
        start(0);
        AudioSource music = Object.FindObjectOfType<BackgroundSound>().GetComponent<AudioSource>();
        run("wait 0.2", "key Space", "wait 1.2", "click StartButton", "wait 1");
        Assert.Equal("music act 1", music.clip.name);
        Assert.True(music.loop);
        Assert.Equal(1, Util.loadedLevel());
        // The same AudioSource object still plays after level 1 loads. After the next-level key,
        // exactly one BackgroundSound remains, playing act 2.
        Assert.Equal(music, Object.FindObjectOfType<BackgroundSound>().GetComponent<AudioSource>());
        run("hold LeftShift", "hold O", "key D", "wait 0.1");
        Assert.Equal(new[] { "music act 2" }, Object.FindObjectsOfType<BackgroundSound>().Select(b => b.GetComponent<AudioSource>().clip.name));
    }

    [Fact]
    public void FootstepsFollowTheSurface()
    {
        level(1);
        run("click Red", "click Field 1,-2", "wait 0.05");
        // At 0.05 s a wood sound plays, and by 0.25 s bridge footsteps take over. In level 2 the
        // first step instead plays a metal sound.
        Assert.Contains(playing(), n => n.StartsWith("wood"));
        run("wait 0.2");
        Assert.Contains(playing(), n => n.StartsWith("footsteps_bridge"));
        level(2);
        run("click Red", "click Field 1,0", "wait 0.05");
        Assert.Contains(playing(), n => n.StartsWith("metall"));
    }

    [Fact]
    public void TheOpenMenuLowersTheLowPassAndOtherSoundsFadeDuringTheFlight()
    {
        level(1);
        AudioLowPassFilter filter = Object.FindObjectOfType<BackgroundSound>().GetComponent<AudioLowPassFilter>();
        run("key Escape", "wait 0.5");
        // The open menu lowers the cutoff to 2000. Every low-pass filter stays at 2000, even one
        // that a click in the meantime brings in, and closing the menu raises it to 8000.
        Assert.Equal(2000f, filter.cutoffFrequency);
        run("click Red", "wait 0.05");
        Assert.All(Object.FindObjectsOfType<AudioLowPassFilter>(), f => Assert.Equal(2000f, f.cutoffFrequency));
        run("key Escape", "wait 0.5");
        Assert.Equal(8000f, filter.cutoffFrequency);

        // These are the same exit moves as finish() in LevelTests. After them the fly_loop clip
        // loops and fades to a low volume within two seconds, while the music source is expected
        // at 0.3.
        run("click Field 7,0", "wait 3", "click Yellow", "click Field 6,1", "wait 4");
        AudioSource loop = Object.FindObjectsOfType<AudioSource>().First(a => a.clip.name == "fly_loop");
        Assert.True(loop.loop);
        run("wait 2");
        Assert.InRange(loop.volume, 0.001f, 0.15f);
        Assert.Equal(0.3f, filter.GetComponent<AudioSource>().volume);
    }
}
