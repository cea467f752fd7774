using Fancy.Mob;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts every test from a clean engine, UI, save and tables.</summary>
public static class Play
{
    public static void Clean()
    {
        Engine.Reset();
        FairyGUI.Stage.Reset();
        PlayerPrefs.DeleteAll();
        DataManager.cfg_JJCTuoLuoBase.Clear();
        DataManager.cfg_JJCBattleBase.Clear();
        DataManager.cfg_JJCPlayerBase.Clear();
        FancyMob.adLoaded = true;
    }
}
