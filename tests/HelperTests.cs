/*
 * Tests helpers outside battle: music and clip switches, shortened coin numbers, offline earnings
 * from saved timestamps, and seconds written as time.
 */
using System;
using System.Numerics;
using FairyGUI;
using UnityEngine;
using Xunit;

public class HelperTests
{
    [Fact]
    public void ClipsPlayOnlyWhileTheMusicPlays()
    {
        Play.NewGame();
        var sound = Play.Game.audioSourceManager;
        var clips = GameObject.Find("Audios").transform;
        // Volume is in percent, 50 giving 0.5; stopping the music also mutes UI sound and stops
        // clips from being made.
        sound.ChangeVolume(50);
        Assert.Equal(0.5f, Play.Game.audioSource.volume);
        sound.StopAudio();
        Assert.False(Play.Game.audioSource.isPlaying);
        Assert.Equal(0f, Stage.inst.soundVolume);
        sound.OnPlayClip("Audios/shengli", 1);
        Assert.Equal(0, clips.childCount);

        sound.PlayAudio();
        Assert.True(Play.Game.audioSource.isPlaying);
        Assert.Equal(0.3f, Stage.inst.soundVolume);
        sound.OnPlayClip("Audios/shengli", 1);
        Assert.Equal("shengli", clips.GetChild(0).GetComponent<AudioSource>().clip.name);
        Host.Wait(0.2f);
        Assert.Equal(0, clips.childCount);
        sound.ChangeBGM(0);
        Assert.True(Play.Game.audioSource.loop);
    }

    /// <summary>
    /// 1000 stays whole while 1001 becomes 1.0k; 98765432109876 gives 98.7t, not 98.8t, so the
    /// digit is cut, not rounded; negatives stay unshortened and values past the ae range stop at
    /// 999.9ae.
    /// </summary>
    [Theory]
    [InlineData("1234567", "1.2m")]
    [InlineData("1000", "1000")]
    [InlineData("1001", "1.0k")]
    [InlineData("-5000", "-5000")]
    [InlineData("98765432109876", "98.7t")]
    [InlineData("5000000000000000000000000000", "5.0ae")]
    [InlineData("1000000000000000000000000000001", "999.9ae")]
    public void CoinNumbersAreShortened(string number, string text)
    {
        Assert.Equal(text, MathChange.OnChangeGlodNumber(number));
    }

    [Fact]
    public void OfflineEarningsFollowTheHourBands()
    {
        // 90 minutes at rate 7 pays 900 per unit of rate, and 50 hours pays only what 24 do.
        Assert.Equal(new BigInteger(900 * 7), TimeManger.OnChangeMoney(90 * 60, 7));
        // the fifth hour pays as the sixth does
        Assert.Equal(TimeManger.OnChangeMoney(4 * 3600, 1) + 36, TimeManger.OnChangeMoney(5 * 3600, 1));
        Assert.Equal(TimeManger.OnChangeMoney(24 * 3600, 1), TimeManger.OnChangeMoney(50 * 3600, 1));

        Play.Clean();
        PlayerPrefs.SetString(DataEvents.Data_shouyi_money, "3");
        // now is 300 s behind game time, so the stamps are 400 s and 3 days old: the first pays
        // nothing, the second one day at the saved rate 3.
        long now = TimeManger.OnAtGameTime() - 300;
        Assert.Equal(BigInteger.Zero, TimeManger.DateStringFromNow((now - 100).ToString()));
        Assert.Equal(TimeManger.OnChangeMoney(86400, 3), TimeManger.DateStringFromNow((now - 3 * 86400).ToString()));

        TimeManger.OnResetOfflineTime();
        Assert.InRange(long.Parse(PlayerPrefs.GetString(DataEvents.Data_player_offline_time)) - now, 299, 301);
        Assert.InRange(now - TimeManger.OnGetActionTime(), 0, 86399);
        Assert.InRange(TimeManger.GetTimeStamp() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 1);
        Assert.Equal((int)DateTime.Now.DayOfWeek, TimeManger.GetWeekDay());
        Assert.Matches("^ 01:0[45]$", TimeManger.OnDaoJiShi(65));
        Assert.Equal("", TimeManger.OnDaoJiShi(0));
    }

    /// <summary>
    /// Type 0 pads h:m:s under a day but prints total hours unpadded past it; type 1 spells days,
    /// hours and minutes and drops seconds; under an hour both give mm:ss.
    /// </summary>
    [Theory]
    [InlineData(90061, 0, "25:1:1")]
    [InlineData(90061, 1, "1day1hour1minute")]
    [InlineData(3661, 0, "01:01:01")]
    [InlineData(3661, 1, "1hour1minute")]
    [InlineData(61, 1, "01:01")]
    [InlineData(5, 0, "00:05")]
    public void SecondsReadAsTime(int seconds, int type, string text)
    {
        Assert.Equal(text, TimeManger.parseTimeSeconds(seconds, type));
    }
}
