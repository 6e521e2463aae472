/*
 * Checks the parts around play: camera sizing and camera paths, clouds, city lights and the spark
 * in level 2, the on-screen log, and the scene 4 tools that place modules and take screenshots.
 * Timings are sums of waits after level() or start(), and each assertion depends on the point it
 * reaches.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Camera, scenery, the on-screen log and the demo tools.</summary>
public class SceneryTests : Play
{
    [Fact]
    public void TheCameraSizeFollowsTheScreenHeightAndDoublesWithForceRetina()
    {
        level(1);
        Camera cam = Camera.main;
        // By default the size is 540. With forceRetina set it is 1080 after one more frame, and
        // the camera stays at z -1000.
        Assert.Equal(540f, cam.orthographicSize);
        Data.d.forceRetina = true;
        run("wait 0.1");
        Assert.Equal(1080f, cam.orthographicSize);
        Assert.Equal(new Vector3(0, 0, -1000), cam.transform.position);
    }

    [Fact]
    public void SpaceRunsTheCameraPathAndTheRideButtonStartsTheNextPath()
    {
        level(2);
        Transform cam = Camera.main.transform;
        run("key Space", "wait 1");
        // One second after Space the camera is between the path ends on x. After 2.2 s in total it
        // rests at (600, 100, -1000).
        Assert.InRange(cam.position.x, 401f, 599f);
        run("wait 1.2");
        Assert.Equal(new Vector3(600, 100, -1000), cam.position);
        // Reloading level 2 gives a fresh camera. RideButton drives it to the same point, moves
        // the path index to 1 and clears the buttonClicked flag.
        level(2);
        cam = Camera.main.transform;
        run("click RideButton", "wait 2.2");
        Assert.Equal(new Vector3(600, 100, -1000), cam.position);
        Assert.Equal(1, Object.FindObjectOfType<KameraFahrtTest>().index);
        Assert.False(Object.FindObjectOfType<KameraFahrtTest>().buttonClicked);
    }

    [Fact]
    public void CloudsDriftOffCityLightsPulseAndTheSparkLivesFiveSeconds()
    {
        level(2);
        run("wait 2.5");
        CloudAnimator[] clouds = Object.FindObjectsOfType<CloudAnimator>();
        Assert.NotEmpty(clouds);
        // After 2.5 s all clouds lie right of x -600. A cloud moved out to x 1999 is destroyed
        // within 0.2 s.
        Assert.All(clouds, c => Assert.True(c.transform.position.x > -600));
        clouds[0].transform.position = new Vector3(1999, 0, 0);
        run("wait 0.2");
        Assert.DoesNotContain(clouds[0], Object.FindObjectsOfType<CloudAnimator>());
        SpriteRenderer light = find<SpriteRenderer>("CityLight");
        // The light's alpha is expected to change between two reads 0.2 s apart.
        float before = light.color.a;
        run("wait 0.2");
        Assert.NotEqual(before, light.color.a);
        Assert.Equal("light red", light.sprite.name);
        // The spark is absent at this point of the first run. After a fresh load it is present at
        // 2.5 s and gone 0.3 s later.
        Assert.Null(Commands.Find("Spark"));
        level(2);
        run("wait 2.5");
        Assert.NotNull(Commands.Find("Spark"));
        run("wait 0.3");
        Assert.Null(Commands.Find("Spark"));
    }

    [Fact]
    public void TheLogFeedsTheOnScreenListUntilCleared()
    {
        start(4);
        Debug.Log("hello from the log");
        run("wait 0.1");
        Assert.Contains("hello from the log", GUILayout.shown);
        // The gui command presses the Clear button. The messages then empty, and the first shown
        // entry, skipping maxLevel lines and blanks, is the button's own label.
        run("gui Clear", "wait 0.1");
        Assert.Empty(DebugLayouter.messages);
        Assert.Equal(new[] { "[Clear]" }, GUILayout.shown.Where(s => !s.StartsWith("maxLevel") && s != "").ToArray().Take(1));
    }

    [Fact]
    public void ModulesArePlacedOverTheFieldsColouredApartAndGivenTheirSprites()
    {
        start(4);
        run("wait 0.1");
        ModulePlaceholder[] modules = Object.FindObjectsOfType<ModulePlaceholder>();
        // Modules must have no Field children. Those whose visual lies left of x 1000 count as
        // placed, and no two placed neighbours may share a colorIndex.
        Assert.True(modules.Length > 3);
        Assert.All(modules, m => Assert.Empty(m.GetComponentsInChildren<Field>()));
        ModulePlaceholder[] placed = modules.Where(m => m.visual.transform.position.x < 1000).ToArray();
        Assert.True(placed.Length >= 4);
        Assert.All(placed, m => Assert.All(m.neighbour, n => Assert.NotEqual(m.colorIndex, n.colorIndex)));
        Assert.Contains(placed, m => m.colorIndex > 0);
        Assert.Contains(Object.FindObjectsOfType<Field>(), f => !f.GetComponent<SpriteRenderer>().enabled);
        // Sprite names follow the module key: "11" takes any City-x-1- variant, while "22" and
        // "33" each take one fixed sprite.
        Assert.All(modules.Where(m => m.getKey() == "11"), m => Assert.StartsWith("City-x-1-", m.visual.sprite.name));
        Assert.All(modules.Where(m => m.getKey() == "22"), m => Assert.Equal("City-x-2-a", m.visual.sprite.name));
        Assert.All(modules.Where(m => m.getKey() == "33"), m => Assert.Equal("City-3a-3", m.visual.sprite.name));
        // Exactly two placed "33" modules exist, both on B_ = 1.
        Assert.Equal(new[] { 1, 1 }, placed.Where(m => m.getKey() == "33").Select(m => m.visual.GetComponent<ConvertPosition>().B_));
        Assert.Equal("dpi check: 0 dpi", find<TextMesh>("DPI").text);
        Assert.Equal(0.25f, find<AudioSource>("Music Track").time);
        noErrors();
    }

    [Fact]
    public void TheScreenshotMachineWritesItsPosesAndPassIniRepeatsItsMoves()
    {
        // Removing the folder first means the count of 216 files covers only this run. It is
        // deleted again at the end.
        if (Directory.Exists("Screenshots")) Directory.Delete("Screenshots", true);
        start(4);
        run("wait 2.5");
        // Red is expected to leave 0,0, come back and leave again, so the moves repeat.
        Assert.NotEqual("0,0", cell("Red"));
        run("wait 0.5");
        Assert.Equal("0,0", cell("Red"));
        run("wait 2");
        Assert.NotEqual("0,0", cell("Red"));
        run("wait 3");
        Assert.Equal(216, Directory.GetFiles("Screenshots").Length);
        Assert.True(File.Exists("Screenshots/yellow6_red6.png"));
        Directory.Delete("Screenshots", true);
    }
}
