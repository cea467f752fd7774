/*
 * Static store for the configuration tables and persisted player values. OnInitData must run
 * exactly once before any lookup; a second call would throw on Dictionary.Add because the IDs are
 * already present. It loads the three JSON tables from Resources into ID-keyed dictionaries, then
 * seeds PlayerPrefs defaults only for keys not yet saved, so existing saves are kept. Gold and
 * star changes are written straight back to PlayerPrefs, and vibration follows the saved vibration
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using MoreMountains.NiceVibrations;

public class DataManager
{

    // 从数值文件中取值赋值的制作死数据
    public static Dictionary<int, JJCTuoLuoBase> cfg_JJCTuoLuoBase = new Dictionary<int, JJCTuoLuoBase>();
    public static Dictionary<int, JJCBattleBase> cfg_JJCBattleBase = new Dictionary<int, JJCBattleBase>();
    public static Dictionary<int, JJCPlayerBase> cfg_JJCPlayerBase = new Dictionary<int, JJCPlayerBase>();

    public static void OnInitData()
    {
        OnJsonInit();
        CountBaseData();
    }

    /// <summary>
    /// 震动.
    /// </summary>
    public static void OnVibrate()
    {
        // Vibrates only when the saved flag is exactly 1; CountBaseData sets it to 1 for a new
        // save.
        if (PlayerPrefs.GetInt(DataEvents.Data_vitate_state) == 1)
        {
            MMVibrationManager.Vibrate();
        }
    }

    public static void CountBaseData()
    {
        if (!PlayerPrefs.HasKey(DataEvents.Data_Total_Gold))
        {
            PlayerPrefs.SetInt(DataEvents.Data_Total_Gold, 100);
        }
        if (!PlayerPrefs.HasKey(DataEvents.Data_Total_Star))
        {
            PlayerPrefs.SetInt(DataEvents.Data_Total_Star, 0);
        }

        if (!PlayerPrefs.HasKey(DataEvents.Data_player_icon))
        {
            // Random.Range with int arguments excludes the upper bound, so a new player gets an
            // icon from 1 to 18.
            PlayerPrefs.SetInt(DataEvents.Data_player_icon, UnityEngine.Random.Range(1, 19));
        }
        if (!PlayerPrefs.HasKey(DataEvents.Data_audio_state))
        {
            PlayerPrefs.SetInt(DataEvents.Data_audio_state, 1);
        }

        if (!PlayerPrefs.HasKey(DataEvents.Data_vitate_state))
        {
            PlayerPrefs.SetInt(DataEvents.Data_vitate_state, 1);
        }

        if (!PlayerPrefs.HasKey(DataEvents.Data_Select_id))
        {
            PlayerPrefs.SetInt(DataEvents.Data_Select_id, 1);
        }

        if (!PlayerPrefs.HasKey(DataEvents.Data_TuoLuo_Park_adsNumber))
        {
            PlayerPrefs.SetInt(DataEvents.Data_TuoLuo_Park_adsNumber, 0);
        }

        // Seeds six keys, Data_shouhun_id + 1 through Data_shouhun_id + 6.
        for (int i = 1; i < 7; i++)
        {
            if (!PlayerPrefs.HasKey(DataEvents.Data_shouhun_id + i))
            {
                PlayerPrefs.SetInt(DataEvents.Data_shouhun_id + i, 0);
            }
        }
    }

    /// <summary>
    /// 修改数据
    /// </summary>
    /// <param name="_gold"></param>
    public static int OnChangeGold(int _gold)
    {
        // _gold may be negative to spend. For example, 100 saved plus -30 stores and returns 70;
        // no lower bound is applied.
        int curGold = PlayerPrefs.GetInt(DataEvents.Data_Total_Gold) + _gold;
        PlayerPrefs.SetInt(DataEvents.Data_Total_Gold, curGold);
        return curGold;
    }
    /// <summary>
    /// 修改数据
    /// </summary>
    /// <param name="_star"></param>
    public static int OnChangeStar(int _star)
    {
        // Same read, add and write steps as OnChangeGold, applied to stars.
        int curStar = PlayerPrefs.GetInt(DataEvents.Data_Total_Star) + _star;
        PlayerPrefs.SetInt(DataEvents.Data_Total_Star, curStar);
        return curStar;
    }

    //===================配置表JSON化===================
    static void OnJsonInit()
    {
        TextAsset cfg_JJCTuoLuoBase = Resources.Load(ResPath.JJCTuoLuoBasePath, typeof(TextAsset)) as TextAsset;
        if (cfg_JJCTuoLuoBase.text != null)
        {
            DataJsonRoot root = JsonConvert.DeserializeObject<DataJsonRoot>(cfg_JJCTuoLuoBase.text);
            foreach (JJCTuoLuoBase tuoluo in root.JJCTuoLuoBase)
            {
                DataManager.cfg_JJCTuoLuoBase.Add(tuoluo.ID, tuoluo);
                // Each row's ad counter is seeded once, the first time its ID is seen: ID 1 starts
                // at 4 and every other ID at 0.
                if (!PlayerPrefs.HasKey(DataEvents.Data_TuoLuo_ads_ID + tuoluo.ID))
                {
                    if (tuoluo.ID == 1)
                    {
                        PlayerPrefs.SetInt(DataEvents.Data_TuoLuo_ads_ID + tuoluo.ID, 4);
                    }
                    else
                    {
                        PlayerPrefs.SetInt(DataEvents.Data_TuoLuo_ads_ID + tuoluo.ID, 0);
                    }
                }
            }
        }
        TextAsset cfg_JJCBattleBase = Resources.Load(ResPath.JJCBattleBasePath, typeof(TextAsset)) as TextAsset;
        if (cfg_JJCBattleBase.text != null)
        {
            DataJsonRoot root = JsonConvert.DeserializeObject<DataJsonRoot>(cfg_JJCBattleBase.text);
            foreach (JJCBattleBase battle in root.JJCBattleBase)
            {
                DataManager.cfg_JJCBattleBase.Add(battle.ID, battle);
            }
        }
        TextAsset cfg_JJCPlayerBase = Resources.Load(ResPath.JJCPlayerBasePath, typeof(TextAsset)) as TextAsset;
        if (cfg_JJCPlayerBase.text != null)
        {
            DataJsonRoot root = JsonConvert.DeserializeObject<DataJsonRoot>(cfg_JJCPlayerBase.text);
            foreach (JJCPlayerBase player in root.JJCPlayerBase)
            {
                DataManager.cfg_JJCPlayerBase.Add(player.ID, player);
            }
        }
    }
}
