using Steamworks;
using UnityEngine;
using Xunit;

public class StartScreenTests : Play
{
    [Fact]
    public void IntroPlaysThroughAndTheStartButtonLoadsLevelOne()
    {
        start(0);
        run("wait 5", "click StartButton", "wait 1");
        Assert.Equal(0, Util.loadedLevel());
        run("wait 9", "click StartButton", "wait 1");
        Assert.Equal(1, Util.loadedLevel());
        Assert.True(SteamUserStats.GetStat("IntroSeen", out int seen) && seen == 1);
        noErrors();
    }
}
