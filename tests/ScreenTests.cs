/*
 * Checks the main screen and its side screens through the UI: totals, rank text and locks that
 * follow the saved stars, the spinning equipped top, sound and vibration settings kept across a
 * restart, the gold screen, the locked chest and park tips, and where the tip sits and when it
 * goes. Play.Shown lists panels from bottom to top and is compared as an array.
 */
using FairyGUI;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void MainScreenShowsTotalsRankAndTheEquippedTopSpinning()
    {
        // Saving 2 under top 2's ad key unlocks it, as two ads do in the shop, so selecting it
        // shows tuoluo2.
        Play.NewGame((DataEvents.Data_Total_Star, 30), (DataEvents.Data_Total_Gold, 250),
            (DataEvents.Data_Select_id, 2), (DataEvents.Data_TuoLuo_ads_ID + 2, 2));

        Assert.Equal("250", Play.Text("btn_jinbi"));
        Assert.Equal("30", Play.Text("btn_xing"));
        Assert.Equal("黄金", Play.Text("txt_Level"));
        Assert.False(Host.Find("btn_egg/lock").visible);
        Assert.False(Host.Find("btn_park/lock").visible);
        var model = Host.Find("btn_battle/model").asGraph.nativeObject.wrapTarget;
        Assert.Equal("tuoluo2(Clone)", model.name);
        // The model's first child turns about y; two readings 0.1 s apart must differ.
        var joint = model.transform.GetChild(0);
        float before = joint.localEulerAngles.y;
        Host.Wait(0.1f);
        Assert.NotEqual(before, joint.localEulerAngles.y);
    }

    /// <summary>
    /// Rows cover the lowest rank, 10 stars where the chest opens but the park does not, and a
    /// count far past the top rank.
    /// </summary>
    [Theory]
    [InlineData(0, "青铜", true, true)]
    [InlineData(10, "白银", false, true)]
    [InlineData(99999, "王者50星", false, false)]
    public void RankAndLocksFollowTheStarRows(int stars, string rank, bool chestLocked, bool parkLocked)
    {
        Play.NewGame((DataEvents.Data_Total_Star, stars));
        Assert.Equal(rank, Play.Text("txt_Level"));
        Assert.Equal(chestLocked, Host.Find("btn_egg/lock").visible);
        Assert.Equal(parkLocked, Host.Find("btn_park/lock").visible);
    }

    [Fact]
    public void SettingsToggleSoundAndVibrationAndShowTheSaveAfterARestart()
    {
        Play.NewGame();
        // One click on each toggle turns sound and vibration off: both saved as 0, music stopped
        // and UI volume 0.
        Play.Click("btn_set");
        Play.Click("btn_audio");
        Play.Click("btn_vitate");
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.Data_audio_state));
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.Data_vitate_state));
        Assert.False(Play.Game.audioSource.isPlaying);
        Assert.Equal(0f, Stage.inst.soundVolume);

        Play.Restart();
        Play.Click("btn_set");
        // After the restart both toggles read selected while saved as 0, so selected means off;
        // one more click turns sound back on at volume 0.3.
        Assert.True(Host.Find("btn_audio").asButton.selected);
        Assert.True(Host.Find("btn_vitate").asButton.selected);
        Play.Click("btn_audio");
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_audio_state));
        Assert.True(Play.Game.audioSource.isPlaying);
        Assert.Equal(0.3f, Stage.inst.soundVolume);
        Play.Click("btn_back");
        Assert.Equal(new[] { "MainPanel" }, Play.Shown);
    }

    [Fact]
    public void GoldScreenPaysOnEveryVisit()
    {
        Play.NewGame();
        for (int visit = 1; visit <= 2; visit++)
        {
            Play.Click("btn_jinbi");
            Assert.Equal(new[] { "MainPanel", "GoldPanel" }, Play.Shown);
            Play.Click("btn_ads");
            // Each visit pays 100 on the starting 100, giving 200 then 300, closes the gold panel
            // and refreshes the main total.
            Assert.Equal(100 + 100 * visit, Play.Gold);
            Assert.Equal(new[] { "MainPanel" }, Play.Shown);
            Assert.Equal(Play.Gold.ToString(), Play.Text("btn_jinbi"));
        }
    }

    [Fact]
    public void ChestAndParkBelowTheirRankShowATipAndNoAd()
    {
        // 29 is one below the park's 30 and 9 one below the chest's 10; each click shows its tip
        // and asks for no rewarded ad.
        Play.NewGame((DataEvents.Data_Total_Star, 29));
        string log = Play.Log(() => Play.Click("btn_park"));
        Assert.Equal("达到黄金等级解锁", Play.Text("title"));
        Assert.DoesNotContain("ShowRewardedVideoAd", log);

        Play.NewGame((DataEvents.Data_Total_Star, 9));
        log = Play.Log(() => Play.Click("btn_egg"));
        Assert.Equal("达到白银等级解锁", Play.Text("title"));
        Assert.DoesNotContain("ShowRewardedVideoAd", log);
        Assert.Equal(new[] { "MainPanel", "TipBox" }, Play.Shown);
    }

    [Fact]
    public void TipIsCentredAndGoesAfterItsTransition()
    {
        Play.NewGame();
        // With default stars the chest is locked, so the click adds the tip as GRoot's second
        // child.
        Play.Click("btn_egg");
        var tip = GRoot.inst.GetChildAt(1);
        // Centred means the offset is half the free space on each axis.
        Assert.Equal((GRoot.inst.width - tip.width) / 2, tip.x);
        Assert.Equal((GRoot.inst.height - tip.height) / 2, tip.y);
        // At 1.4 s the tip is still there; by 1.6 s only the main panel remains.
        Host.Wait(1.4f);
        Assert.Equal(2, GRoot.inst.numChildren);
        Host.Wait(0.2f);
        Assert.Equal(new[] { "MainPanel" }, Play.Shown);
    }
}
