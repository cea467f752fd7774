using System;
using System.IO;
using System.Linq;
using FairyGUI;
using Fancy.Mob;
using UnityEngine;
using Xunit;

// The game keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host, as a player does, from a clean engine, UI, save and tables.</summary>
public static class Play
{
    public static void Clean()
    {
        Reset();
        PlayerPrefs.DeleteAll();
        FancyMob.adLoaded = true;
    }

    /// <summary>Boots scene 0 and waits until the main screen shows; the save is kept.</summary>
    public static void Restart()
    {
        Reset();
        Host.Boot();
        Host.Wait(1);
    }

    static void Reset()
    {
        Engine.Reset();
        Stage.Reset();
        DataManager.cfg_JJCTuoLuoBase.Clear();
        DataManager.cfg_JJCBattleBase.Clear();
        DataManager.cfg_JJCPlayerBase.Clear();
    }

    /// <summary>A new player on the main screen; save values may be set before the boot.</summary>
    public static void NewGame(params (string key, int value)[] save)
    {
        Clean();
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        Restart();
    }

    public static int Gold => PlayerPrefs.GetInt(DataEvents.Data_Total_Gold);
    public static int Stars => PlayerPrefs.GetInt(DataEvents.Data_Total_Star);
    public static GameManager Game => GameManager.Instance;

    public static void Click(string path) => Assert.True(Host.Click(path), path + " is not on screen");
    public static string Text(string path) => Host.Find(path).text;

    /// <summary>The names of the panels on screen, top last.</summary>
    public static string[] Shown => Enumerable.Range(0, GRoot.inst.numChildren).Select(i => GRoot.inst.GetChildAt(i).name).ToArray();

    public static void Hit(string a, string b) => Assert.True(Engine.Collide(GameObject.Find(a), GameObject.Find(b)));

    /// <summary>Chooses a battle mode and waits through matchmaking and the countdown.</summary>
    public static void Battle(string button = "btn_1")
    {
        Click("btn_battle");
        Click(button);
        Host.Wait(4.6f);
    }

    /// <summary>Wins a one-ball battle and waits for the result screen.</summary>
    public static void WinOneBall()
    {
        Battle();
        Hit("Player", "Ball1");
        Hit("Ball1", "Dong1");
        Host.Wait(1.1f);
    }

    /// <summary>What the game logs while the action runs.</summary>
    public static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }
}
