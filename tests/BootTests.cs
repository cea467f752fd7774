/*
 * Boots the game from a wiped or preset save: a first boot writes default save values and loads
 * three config tables, an existing save is kept, the camera's field of view follows the screen
 * shape, and the back key quits only on a quick second press.
 */
using FairyGUI;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void NewSaveBootsToTheMainScreenWithDefaults()
    {
        Play.Clean();
        Host.Boot();
        // StartGame appears between 0.45 and 0.55 s after boot.
        Host.Wait(0.45f);
        Assert.Null(GameObject.Find("StartGame"));
        Host.Wait(0.1f);
        Assert.NotNull(GameObject.Find("StartGame"));
        Host.Wait(0.2f);

        // Play.Reset empties these tables, so these counts come from this boot's load.
        Assert.Equal(15, DataManager.cfg_JJCTuoLuoBase.Count);
        Assert.Equal(4, DataManager.cfg_JJCBattleBase.Count);
        Assert.Equal(57, DataManager.cfg_JJCPlayerBase.Count);
        Assert.Equal(100, Play.Gold);
        Assert.Equal(0, Play.Stars);
        Assert.InRange(PlayerPrefs.GetInt(DataEvents.Data_player_icon), 1, 18);
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_audio_state));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_vitate_state));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_Select_id));
        Assert.Equal(4, PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_ads_ID + 1));
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_ads_ID + 2));
        Assert.True(PlayerPrefs.HasKey(DataEvents.Data_TuoLuo_Park_adsNumber));
        Assert.True(PlayerPrefs.HasKey(DataEvents.Data_shouhun_id + 6));

        Assert.Equal(new[] { "MainPanel" }, Play.Shown);
        Assert.Equal("bgm", Play.Game.audioSource.clip.name);
        Assert.True(Play.Game.audioSource.isPlaying);
        Assert.Equal(0.8f, Play.Game.audioSource.volume, 3);
        Assert.Equal(0.3f, Stage.inst.soundVolume);
        Assert.NotNull(UIConfig.buttonSound);

        // a second GameManager, as a reloaded scene would make, goes without opening or playing anything
        var ui = Play.Game.currentUiManager;
        Object.Instantiate(Resources.Load<GameObject>("GameManager"));
        Host.Wait(0.1f);
        Assert.Equal(new[] { "MainPanel" }, Play.Shown);
        Assert.Same(ui, Play.Game.currentUiManager);
        Assert.Single(Engine.Objects, o => o.name == "GameManager(Clone)");
    }

    [Fact]
    public void ABootNeverResetsASavedGame()
    {
        // The values are written before the boot and all survive it; the gold label shows the
        // saved 5.
        Play.NewGame((DataEvents.Data_Total_Gold, 5), (DataEvents.Data_Select_id, 3), (DataEvents.Data_audio_state, 0),
            (DataEvents.Data_TuoLuo_ads_ID + 1, 0), (DataEvents.Data_shouhun_id + 2, 1));

        Assert.Equal(5, Play.Gold);
        Assert.Equal(3, PlayerPrefs.GetInt(DataEvents.Data_Select_id));
        Assert.Equal(0, PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_ads_ID + 1));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_shouhun_id + 2));
        Assert.Equal("5", Play.Text("btn_jinbi"));
        // the stored sound state is applied: music paused, UI sound muted
        Assert.False(Play.Game.audioSource.isPlaying);
        Assert.Equal(0f, Stage.inst.soundVolume);
    }

    [Theory]
    [InlineData(1920, 1080, 67.5f)]
    [InlineData(2400, 1080, 60f)]
    [InlineData(1080, 2340, 260f)]
    public void CameraWidensOnScreensTallerThanTwoToOne(int width, int height, float fieldOfView)
    {
        Play.Clean();
        // Screen size is set before Boot: 16:9 gives 67.5, 20:9 gives 60 and a 1080 by 2340
        // portrait screen gives 260.
        Screen.width = width;
        Screen.height = height;
        Host.Boot();
        Host.Wait(1);
        Assert.Equal(fieldOfView, GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView, 2);
    }

    [Fact]
    public void EscapeTwiceWithinHalfASecondQuits()
    {
        Play.NewGame();
        Host.Command("key Escape");
        // Presses 0.6 s apart do not quit; a press 0.3 s after the last one does, and that command
        // returns false.
        Host.Wait(0.6f);
        Host.Command("key Escape");
        Assert.False(Engine.quit);
        Host.Wait(0.3f);
        Assert.False(Host.Command("key Escape"));
        Assert.True(Engine.quit);
    }
}
