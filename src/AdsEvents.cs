/*
 * Names rewarded-ad placements; ShopPanel passes Ads_Shop_TuoLuo to AdsManager and also listens
 * for it on Messenger.
 */
using UnityEngine;

public class AdsEvents
{
    public static string Ads_Shop_TuoLuo = "Ads_Shop_TuoLuo";
    public static string Ads_park = "Ads_park";
    public static string Ads_egg = "Ads_egg";
    public static string Ads_over_reward="Ads_over_reward";
    public static string Ads_gold="Ads_gold";
}
