/*
 * Checks the result screen: win, loss and tie rewards, what claiming, the doubled ad claim and
 * replay pay or charge, the rank bar, when full-screen ads follow, and the revive countdown. Every
 * 1.1 s wait covers the 1 s delay before the result shows.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
    /// <summary>
    /// Player goals send balls 1 upward into Dong1; enemy goals take the next balls, touched by
    /// Enemy first, into Dong2, so the mode needs player plus enemy balls.
    /// </summary>
    static void Goals(int player, int enemy)
    {
        int ball = 1;
        for (int i = 0; i < player; i++, ball++) Play.Hit("Ball" + ball, "Dong1");
        for (int i = 0; i < enemy; i++, ball++)
        {
            Play.Hit("Enemy", "Ball" + ball);
            Play.Hit("Ball" + ball, "Dong2");
        }
        Host.Wait(1.1f);
    }

    [Fact]
    public void AWinShowsItsRewardsAndClaimPaysOnce()
    {
        Play.NewGame();
        string log = Play.Log(Play.WinOneBall);
        Assert.Contains("OnGameFinished 1", log);
        Assert.Equal("ui://Res_Common/胜利", Host.Find("over_state").asLoader.url);
        // The 10 entry leaves 90 of 100 gold; the win offers 20 gold and 1 star, putting the bar
        // at 10 with 9 stars to the next rank.
        Assert.Equal("20", Play.Text("txt_gold"));
        Assert.Equal("1", Play.Text("txt_star"));
        Assert.Equal("90", Play.Text("total_gold"));
        Assert.Equal("ui://Res_Common/青铜", Host.Find("player_level").asLoader.url);
        Assert.Equal(10, Host.Find("bar").asProgress.value, 3);
        Assert.Equal("(距离白银还需9星)", Play.Text("level_desc"));

        Play.Click("btn_get");
        // Claiming adds the 20 to 90 and puts the players back at x -3 and 3.
        Assert.Equal(110, Play.Gold);
        Assert.Equal(1, Play.Stars);
        Assert.Equal(new[] { "MainPanel" }, Play.Shown);
        Assert.Equal("110", Play.Text("btn_jinbi"));
        Assert.Equal(new Vector3(-3, 0, 0), PlayerController.instance.transform.position);
        Assert.Equal(new Vector3(3, 0, 0), EnemyController.instance.transform.position);
    }

    [Fact]
    public void TheAdPaysTwice()
    {
        Play.NewGame();
        Play.WinOneBall();
        Play.Click("btn_ads");
        // The ad claim doubles it: 90 + 40 gold, 2 stars.
        Assert.Equal(130, Play.Gold);
        Assert.Equal(2, Play.Stars);
        Assert.Equal(new[] { "MainPanel" }, Play.Shown);
    }

    [Fact]
    public void ReplayPaysChargesTheEntryAndStartsAgain()
    {
        Play.NewGame();
        Play.WinOneBall();
        Play.Click("btn_agen");
        // 90 + 20 - 10 entry gives 100; replay skips matchmaking, so the countdown reads 3 at once
        // and the ball can score 1.6 s later.
        Assert.Equal(100, Play.Gold);
        Assert.Equal(1, Play.Stars);
        Assert.Equal(new[] { "GameFirePanel" }, Play.Shown);
        Assert.Equal("3", Play.Text("number"));
        Assert.Equal(new Vector3(-3, 0.3f, -0.75f), GameObject.Find("Ball1").transform.position);
        Assert.Equal(new Vector3(-3, 0, 0), PlayerController.instance.transform.position);
        Host.Wait(1.6f);
        Play.Hit("Ball1", "Dong1");
        Host.Wait(1.1f);
        Assert.Contains("GameOverPanel", Play.Shown);
    }

    [Fact]
    public void ALossPaysFailGoldPerGoalAndNoStars()
    {
        Play.NewGame();
        Play.Battle("btn_3");
        // Three balls, one player goal and two enemy ones: the loss offers 5 gold and no stars.
        string log = Play.Log(() => Goals(1, 2));
        Assert.Contains("OnGameFailed 2", log);
        Assert.Equal("ui://Res_Common/失败", Host.Find("over_state").asLoader.url);
        Assert.Equal("5", Play.Text("txt_gold"));
        Assert.Equal("0", Play.Text("txt_star"));
        Assert.False(Host.Find("n2").enabled);

        // a later win enables n2 again
        Play.Click("btn_get");
        Play.WinOneBall();
        Assert.True(Host.Find("n2").enabled);
    }

    [Fact]
    public void AtTheTopRankTheBarIsFull()
    {
        // 5000 stars reaches the top rank, so the bar is full and no next-rank text shows.
        Play.NewGame((DataEvents.Data_Total_Star, 5000));
        Play.WinOneBall();
        Assert.Equal("王者50星", Play.Text("n23"));
        Assert.Equal(100, Host.Find("bar").asProgress.value);
        Assert.Equal("", Play.Text("level_desc"));
    }

    [Fact]
    public void ATieCountsAsAWin()
    {
        Play.NewGame();
        Play.Battle("btn_6");
        // 3 to 3 counts as a win, paying six times the one-ball reward.
        Goals(3, 3);
        Assert.Equal("ui://Res_Common/胜利", Host.Find("over_state").asLoader.url);
        Assert.Equal("60", Play.Text("txt_gold"));
        Assert.Equal("6", Play.Text("txt_star"));
    }

    [Fact]
    public void AFullScreenAdFollowsEverySecondRoundOrTwoMinutes()
    {
        // With 1000 gold no entry fails; an ad follows the second claim but not the first or
        // third, and again once 120 s have passed.
        Play.NewGame((DataEvents.Data_Total_Gold, 1000));
        Play.WinOneBall();
        Assert.DoesNotContain("ShowFullscreenVideoAd", Play.Log(() => Play.Click("btn_get")));
        Play.WinOneBall();
        Assert.Contains("ShowFullscreenVideoAd", Play.Log(() => Play.Click("btn_get")));
        Play.WinOneBall();
        Assert.DoesNotContain("ShowFullscreenVideoAd", Play.Log(() => Play.Click("btn_get")));
        Host.Wait(120);
        Play.WinOneBall();
        Assert.Contains("ShowFullscreenVideoAd", Play.Log(() => Play.Click("btn_get")));
    }

    [Fact]
    public void ReviveScreenCountsSixSecondsToTheResultUnlessRevived()
    {
        Play.NewGame();
        Play.Battle();
        var ui = Play.Game.currentUiManager;
        ui.ShowPanel(UIPanelType.GameFuHuoPanel);
        // The button reads 5s 0.1 s in; clicked, the panel closes leaving the battle, and
        // unclicked, GameOverPanel replaces it between 5.9 and 6.1 s.
        Host.Wait(0.1f);
        Assert.Equal("5s", Play.Text("btn_fuhuo"));
        Play.Click("btn_fuhuo");
        Host.Wait(7);
        Assert.Equal(new[] { "GameFirePanel" }, Play.Shown);

        ui.ShowPanel(UIPanelType.GameFuHuoPanel);
        Host.Wait(5.9f);
        Assert.Equal("GameFuHuoPanel", Play.Shown[1]);
        Host.Wait(0.2f);
        Assert.Equal(new[] { "GameFirePanel", "GameOverPanel" }, Play.Shown);
    }
}
