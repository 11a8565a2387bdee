using UnityEngine;
using Xunit;

// One test a job of the design, through the game's scripts as a scene joins them.
public class JobTests : GameTest
{
    [Fact]
    public void MainMenuPlayCachesBothInterstitialsAndOpensLevelSelect()
    {
        Start(1, () => Host.Add<Touch>("Play", 640, 360, t => t.ButtonNo = 1));
        Host.Tap(640, 360);
        Assert.Equal(9, Application.loadedLevel);
        Assert.True(ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd"));
        Assert.True(ChartBoostAndroid.hasCachedInterstitial("MainMenu"));
        Assert.Contains("playSound(0, False)", Host.Calls);
    }
}
