using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void NewSaveGetsTablesAndDefaults()
    {
        Play.Clean();
        new GameObject("StartGame").AddComponent<StartGame>();

        Assert.Equal(15, DataManager.cfg_JJCTuoLuoBase.Count);
        Assert.Equal(4, DataManager.cfg_JJCBattleBase.Count);
        Assert.Equal(57, DataManager.cfg_JJCPlayerBase.Count);
        Assert.Equal(100, PlayerPrefs.GetInt(DataEvents.Data_Total_Gold));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_Select_id));
        Assert.Equal(4, PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_ads_ID + 1));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_audio_state));
        Assert.Equal(1, PlayerPrefs.GetInt(DataEvents.Data_vitate_state));
    }
}
