/*
 * Holds PlayerPrefs key names for saved player data. Some keys act as prefixes that callers extend
 * with an item id.
 */
using UnityEngine;


public class DataEvents
{
    // 数据事件
    public static string Data_Total_Gold = "Data_Total_Gold";
    public static string Data_Total_Star = "Data_Total_Star";
    public static string Data_player_offline_time = "Data_player_offline_time";
    public static string Data_shouyi_money = "Data_shouyi_money";

    public static string Data_audio_state = "Data_audio_state";
    public static string Data_vitate_state = "Data_vitate_state";

    /// <summary>
    /// ShopPanel appends a 1-based row id to this key to count the ads watched for each item
    /// separately.
    /// </summary>
    public static string Data_TuoLuo_ads_ID = "Data_TuoLuo_ads_ID";
    public static string Data_shouhun_id = "Data_shouhun_id";
    public static string Data_Select_id = "Data_Select_id";

    public static string Data_TuoLuo_Park_adsNumber = "Data_TuoLuo_Park_adsNumber";

    public static string Data_player_icon = "Data_player_icon";
}
