/*
 * Drives the game through its UI helpers and checks rewards: a chest roll steered into one band
 * per case, the park opened by three saved ad views, gold held back when no ad is loaded, and
 * every ads and analytics call showing up as an SDK line in the captured log. Each test starts
 * from Play.NewGame, passing saved values as key and value pairs, and reads results back through
 * PlayerPrefs, screen texts and the list of shown panels.
 */
using Fancy.Mob;
using UnityEngine;
using Xunit;

public class RewardTests
{
    /// <summary>
    /// The three bands cover 1 to 100 with no gap, matching Random.Range(1, 101), whose upper bound
    /// is exclusive; the body picks its checks by the band's low end.
    /// </summary>
    [Theory]
    [InlineData(1, 20, "获取陀螺")]
    [InlineData(21, 60, "获取斗兽魂")]
    [InlineData(61, 100, "获取 100 金币")]
    public void ChestGrantsWhatItsRollSays(int low, int high, string title)
    {
        // the first battle lifts the player to silver and hides the main screen on the way
        Play.NewGame((DataEvents.Data_Total_Star, 9));
        Play.WinOneBall();
        Play.Click("btn_get");
        Play.Click("btn_egg");
        Assert.Equal("EggPanel", Play.Shown[1]);
        int roll;
        Random.State state;
        // Draws until a roll lands in the band, keeping the random state from just before the kept
        // draw; for the 21 to 60 case, a draw of 73 is thrown away and a later 35 is kept along
        // with its state.
        do
        {
            state = Random.state;
            roll = Random.Range(1, 101);
        } while (roll < low || roll > high);
        // Rewinding the state means a game draw of Random.Range(1, 101) taken next repeats the
        // kept roll, so the case does not pass or fail by chance.
        Random.state = state;
        // Gold is read before the reveal so the coin case can check a rise of exactly 100.
        int gold = Play.Gold;

        Host.Wait(1.1f);
        Assert.Equal(title, Play.Text("txt_title"));
        // The null-conditional gives null when the holder wraps no object, which is what the coin
        // case expects.
        var prize = Host.Find("model").asGraph.nativeObject?.wrapTarget;
        if (low == 1)
        {
            // The top case expects 4 saved under the per-top key for top 2 and the tuoluo2 model
            // shown.
            Assert.Equal(4, PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_ads_ID + 2));
            Assert.Equal("tuoluo2(Clone)", prize.name);
        }
        else if (low == 21)
        {
            Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_shouhun_id + 1));
            Assert.Equal("s1(Clone)", prize.name);
        }
        else
        {
            Assert.Equal(gold + 100, Play.Gold);
            Assert.True(Host.Find("n4").visible);
            Assert.Null(prize);
        }
    }

    /// <summary>
    /// 30 stars clears the park's rank lock, which 29 does not.
    /// </summary>
    [Fact]
    public void ThreeSavedAdsOpenTheParkWhereThePlayerDrivesItself()
    {
        Play.NewGame((DataEvents.Data_Total_Star, 30));
        Play.Click("btn_park");
        Play.Click("btn_ads");
        // The first ad shows (1/3); leaving and coming back keeps the count, so two more clicks
        // reach 3.
        Assert.Equal("(1/3)", Play.Text("btn_ads"));
        Play.Click("btn_back");
        Play.Click("btn_park");
        Play.Click("btn_ads");
        Play.Click("btn_ads");
        Assert.Equal(3, PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_Park_adsNumber));

        // With three ads saved the park starts at once: enemy hidden, ten balls active and only
        // GameFirePanel shown, with the right button and joystick hidden, so the player is moved
        // by the game rather than by input.
        Assert.True(TuoLuoPark.instance.isPack);
        Assert.False(EnemyController.instance.gameObject.activeSelf);
        Assert.Equal(10, BallManager.instance.list.FindAll(b => b.activeSelf).Count);
        Assert.Equal(new[] { "GameFirePanel" }, Play.Shown);
        Assert.False(Host.Find("btn_right").visible);
        Assert.False(Host.Find("joystick").visible);
        Assert.True(Host.Find("n11").visible);

        // the countdown ends 1.5 s in, the turn to the first ball comes every 2 s from 3 s after the scene began
        Host.Wait(2.55f);
        var player = PlayerController.instance.transform;
        Vector3 start = player.position;
        Vector3 toBall = GameObject.Find("Ball1").transform.position - start;
        toBall.y = 0;
        // Facing is compared on the flat plane: y is dropped from the ball direction, and a dot
        // product above 0.99 means within about 8 degrees.
        Assert.True(Vector3.Dot(player.forward, toBall.normalized) > 0.99f);
        Host.Wait(0.5f);
        // After half a second the player has moved 1.5 units, checked to two decimals, which is a
        // speed of 3 units per second.
        Assert.Equal(1.5f, (player.position - start).magnitude, 2);

        // Hitting all ten balls ends the run; btn_get then returns to the normal battle with the
        // enemy back.
        for (int i = 1; i <= 10; i++) Play.Hit("Ball" + i, "Dong1");
        Host.Wait(1.1f);
        Play.Click("btn_get");
        Assert.False(TuoLuoPark.instance.isPack);
        Assert.True(EnemyController.instance.gameObject.activeSelf);

        // The three saved ads still count, so the park opens again without another ad.
        Play.Click("btn_park");
        Assert.True(TuoLuoPark.instance.isPack);
        Assert.Equal(new[] { "GameFirePanel" }, Play.Shown);
    }

    [Fact]
    public void WithNoAdLoadedATipShowsAndNothingIsPaid()
    {
        Play.NewGame();
        FancyMob.adLoaded = false;
        Play.Click("btn_jinbi");
        Play.Click("btn_ads");
        Assert.Equal("广告未加载", Play.Text("title"));
        // Gold stays at the starting 100 and GoldPanel stays open above the main panel.
        Assert.Equal(100, Play.Gold);
        Assert.Equal("GoldPanel", Play.Shown[1]);

        var ads = AdsManager.Instance;
        string log = Play.Log(() => { ads.UI_ShowIntersitial(); ads.UI_ShowFullscreenVideo(); ads.UI_ShowBanner(); ads.UI_HideBanner(); ads.UI_ShowSplash(); });
        // Splitting on the tip gives one more piece than matches, so the count is five, one per
        // call, and no line carries the SDK prefix.
        Assert.Equal(5, log.Split("广告不可用").Length - 1);
        Assert.DoesNotContain("[FancyMob]", log);
    }

    [Fact]
    public void AdsAndAnalyticsReachTheSdk()
    {
        Play.NewGame();
        var ads = AdsManager.Instance;
        string log = Play.Log(() =>
        {
            ads.UI_ShowIntersitial();
            ads.UI_ShowFullscreenVideo();
            ads.UI_ShowBanner();
            ads.UI_HideBanner();
            ads.UI_ShowSplash();
            ads.UI_SendTestEvent();
            ads.Game_SendTestEvent("shop");
            ads.Game_SendTestEvent("shop", "3");
            ads.OnGameStart("2");
            ads.OnGameFailed("2");
            ads.OnGameFinished("4");
        });
        // Each entry is the prefix, the SDK method and its arguments; "shop\n" pins the
        // one-argument event as ending after its name, so it cannot match the "shop 3" line.
        foreach (var call in new[] { "ShowInterstitialAd", "ShowFullscreenVideoAd", "ShowBannerAd", "HideBannerAd", "ShowSplashAd",
            "TrackCustomEvent test_event", "TrackCustomEvent shop\n", "TrackCustomEvent shop 3", "OnGameStarted 2", "OnGameFailed 2", "OnGameFinished 4" })
            Assert.Contains("[FancyMob] " + call, log);
    }
}
