/*
 * Plays battles through the Play and Host helpers: a mode button charges its entry and lays out
 * its balls, matchmaking shows both players before the battle panel, a countdown hands control to
 * the joystick, and the enemy drives and scores. Each test begins with Play.NewGame, so no state
 * carries over, and every timing rests on Host.Wait moving the game clock.
 */
using System.Linq;
using MoreMountains.NiceVibrations;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Counts only active balls, so pooled balls that are hidden or already scored are left out.
    /// </summary>
    static int ActiveBalls => BallManager.instance.list.Count(b => b.activeSelf);

    [Fact]
    public void AModePaysItsEntryAndLaysOutItsBalls()
    {
        // A new save has 100 gold and btn_3 costs 30, leaving 70 and three balls on the field.
        Play.NewGame();
        Play.Click("btn_battle");
        Assert.Equal("30", Play.Text("btn_3"));
        Play.Click("btn_3");
        Assert.Equal(70, Play.Gold);
        Assert.Equal(3, ActiveBalls);
        Assert.Equal("MatePanel", Play.Shown.Last());
    }

    [Fact]
    public void TooLittleGoldShowsATipAndChargesNothing()
    {
        // At 50 gold the btn_6 entry is refused: a tip shows, gold stays 50 and no ball or battle
        // panel appears.
        Play.NewGame((DataEvents.Data_Total_Gold, 50));
        Play.Click("btn_battle");
        Play.Click("btn_6");
        Assert.Equal("金币不足", Play.Text("title"));
        Assert.Equal(50, Play.Gold);
        Assert.Equal(0, ActiveBalls);
        Assert.DoesNotContain("MatePanel", Play.Shown);
    }

    [Fact]
    public void MatchmakingShowsBothSidesThenTheBattle()
    {
        Play.NewGame((DataEvents.Data_player_icon, 5));
        Play.Click("btn_battle");
        Play.Click("btn_1");
        var c1 = Host.Find("left_icon").parent.GetController("c1");
        Assert.Equal(0, c1.selectedIndex);
        Assert.Equal("ui://Res_Common/player5", Host.Find("left_icon").asLoader.url);
        Assert.Equal("青铜", Play.Text("txt_left"));
        // Controller c1 turns from 0 to 1 after 1.5 s, once the opponent is filled in; 1.5 s more
        // leaves GameFirePanel alone.
        Host.Wait(1.5f);
        Assert.Equal(1, c1.selectedIndex);
        Assert.Equal("ui://Res_Common/player" + Play.Game.enemy_icon, Host.Find("right_icon").asLoader.url);
        Assert.NotEqual(5, Play.Game.enemy_icon);
        Assert.Contains(Play.Text("txt_right"), new[] { "青铜", "白银", "黄金", "铂金" });
        Host.Wait(1.5f);
        Assert.Equal(new[] { "GameFirePanel" }, Play.Shown);
    }

    [Fact]
    public void CountdownThenTheJoystickTurnsAndDrivesThePlayer()
    {
        Play.NewGame();
        Play.Click("btn_battle");
        Play.Click("btn_1");
        // Matchmaking ends at 3 s; the digit shows 3 then and 1 a second later, and at 4.5 s it
        // clears and input turns to battle, which is why Play.Battle waits 4.6 s.
        Host.Wait(3);
        Assert.Equal("3", Play.Text("number"));
        Host.Wait(1);
        Assert.Equal("1", Play.Text("number"));
        Assert.False(InputManager.instance.isBattle);
        Host.Wait(0.5f);
        Assert.Equal("", Play.Text("number"));
        Assert.True(InputManager.instance.isBattle);

        var center = Host.Find("joystick_center");
        // Screen y grows downward, so a touch 100 below the centre turns the player to yaw 180 and
        // one 100 to the right to yaw 90.
        float x = center.x + center.width / 2, y = center.y + center.height / 2;
        var player = PlayerController.instance.transform;
        Host.Touch("touch", x, y + 100);
        Assert.Equal(180f, player.rotation.eulerAngles.y, 1);
        Host.Touch("move", x + 100, y);
        Assert.Equal(90f, player.rotation.eulerAngles.y, 1);
        Vector3 start = player.position;
        // Held, the stick moves the player 2 units in 0.5 s, 4 a second; released, it still goes
        // 1.5 units in the next 0.5 s.
        Host.Wait(0.5f);
        Assert.Equal(2f, player.position.x - start.x, 2);
        Host.Touch("release", x + 100, y);
        start = player.position;
        Host.Wait(0.5f);
        Assert.Equal(1.5f, player.position.x - start.x, 2);
    }

    [Fact]
    public void JoystickSideToggleIsSaved()
    {
        Play.NewGame();
        Play.Battle();
        // Restart keeps the save, so the stored side brings the centre back at x 1760.
        Play.Click("btn_change");
        Assert.Equal(1, PlayerPrefs.GetInt("Right_Left"));
        Assert.Equal(1760f, Host.Find("joystick_center").x);
        // released, the thumb goes back beside the moved centre
        Host.Touch("touch", 1810, 787);
        Host.Touch("release", 1810, 787);
        Assert.Equal(1787f, Host.Find("joystick").x);
        Play.Restart();
        Play.Battle();
        Assert.Equal(1760f, Host.Find("joystick_center").x);
    }

    [Fact]
    public void EnemyDrivesBouncesAndScoresWithItsLastTouch()
    {
        Play.NewGame();
        Play.Battle();
        var enemy = EnemyController.instance.transform;
        // The enemy runs along -x at 4 units a second until Wall1 turns it toward +x.
        Vector3 start = enemy.position;
        Host.Wait(0.5f);
        Assert.Equal(-2f, enemy.position.x - start.x, 2);
        Play.Hit("Enemy", "Wall1");
        Assert.True(enemy.forward == Vector3.right);

        // The player touches Ball1 first and the enemy last, and the Dong1 goal counts for the
        // enemy, so credit follows the last touch.
        int vibrations = MMVibrationManager.vibrations;
        Play.Hit("Player", "Ball1");
        var ball = GameObject.Find("Ball1");
        Vector3 velocity = ball.GetComponent<Rigidbody>().velocity;
        Play.Hit("Enemy", "Ball1");
        Assert.Equal("Enemy", ball.GetComponent<QiuBall>().FireName);
        // an impulse of 8 away from the enemy
        Vector3 push = ball.GetComponent<Rigidbody>().velocity - velocity;
        Assert.Equal(8f, push.magnitude, 2);
        Assert.True(Vector3.Dot(push, ball.transform.position - enemy.position) > 0);
        Play.Hit("Ball1", "Dong1");
        Assert.Equal(1, Play.Game.enemyGetNumber);
        Assert.Equal("1", Play.Text("btn_right/number"));
        Assert.Equal("20", Play.Text("btn_right"));
        Assert.Equal(vibrations + 1, MMVibrationManager.vibrations);
        Assert.False(ball.activeSelf);
        Assert.NotNull(GameObject.Find("jinqiu(Clone)"));
        // one goal ends the one-ball round: the losing sound, then the result screen 1 s later
        Assert.False(InputManager.instance.isBattle);
        Assert.Equal("shibai", GameObject.Find("Audios").transform.GetChild(0).GetComponent<AudioSource>().clip.name);
        Host.Wait(0.9f);
        Assert.DoesNotContain("GameOverPanel", Play.Shown);
        Host.Wait(0.2f);
        Assert.Contains("GameOverPanel", Play.Shown);
    }

    [Fact]
    public void CompanionShowsFromEightToTenSecondsOfBattle()
    {
        Play.NewGame((DataEvents.Data_shouhun_id + 1, 1));
        // Play.Battle returns 0.1 s into the fight, so the checks fall at about 7.9, 8.1, 9.8 and
        // 10.2 s of battle time.
        Play.Battle("btn_10");
        var companion = PlayerController.instance.game_shou;
        Assert.Equal("s1(Clone)", companion.name);
        Host.Wait(7.8f);
        Assert.False(companion.activeSelf);
        Host.Wait(0.2f);
        Assert.True(companion.activeSelf);
        Host.Wait(1.7f);
        Assert.True(companion.activeSelf);
        Host.Wait(0.4f);
        Assert.False(companion.activeSelf);
    }

    [Fact]
    public void DebugKeysAndHelpers()
    {
        Play.NewGame();
        // Key S sets out six balls without choosing a mode.
        Host.Command("key S");
        Assert.Equal(6, ActiveBalls);
        Host.Command("key Y");
        Assert.Equal(60, GameObject.Find("CreateYuan").transform.childCount);
        // the ring lies around the object at its height
        Assert.Equal(new Vector3(10, 0, 20), GameObject.Find("CreateYuan").transform.GetChild(0).position);
        // The coil adds 120 Cube objects, every one at height 0.
        int cubes = Engine.Objects.Count(o => o.name == "Cube");
        GameObject.Find("CreateYuan").GetComponent<CreateYuan>().CreateMosquitoCoil();
        Assert.Equal(cubes + 120, Engine.Objects.Count(o => o.name == "Cube"));
        Assert.All(Engine.Objects.Where(o => o.name == "Cube"), o => Assert.Equal(0f, o.transform.position.y));

        Play.Click("btn_shop");
        Host.Command("key T");
        Assert.Matches("^tuoluo[2-8]\\(Clone\\)$", Host.Find("n5").asGraph.nativeObject.wrapTarget.name);
        Play.Click("btn_back");

        Play.Click("btn_battle");
        Play.Click("btn_1");
        // Key P during matchmaking skips straight to the battle panel.
        Host.Command("key P");
        Assert.Equal(new[] { "GameFirePanel" }, Play.Shown);
    }
}
