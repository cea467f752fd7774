/*
 * Persistent singleton that puts the FancyMob SDK behind one object. It covers rewarded,
 * interstitial, fullscreen, banner and splash ads, analytics events, and level start, fail and
 * finish tracking. Awake sets Instance, starts SDK initialization and keeps the object across
 * scene loads. A rewarded request goes through GameShowReward, which stores a Messenger event
 * name, then UI_ShowRewardedVideo; the SDK later calls OnRewardedVideoComplete, which broadcasts
 * that stored name on success. Each show method first asks the SDK whether that ad is available
 * and only logs when it is not.
 */
using UnityEngine;
using Fancy.Mob.Internal.Ads;
using Fancy.Mob;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    /// <summary>
    /// Messenger event name of the pending reward. Only the latest GameShowReward call is kept, so
    /// a second request made before the first one completes overwrites it.
    /// </summary>
    private string event_reward;
    void Awake()
    {
        Instance = this;

        // The result is reported through OnFancyMobInitialized, which only logs a warning when the
        // ads service is disabled.
        FancyMob.Init(OnFancyMobInitialized);
        DontDestroyOnLoad(gameObject);
    }
    //获取奖励,传入经典奖励后的回掉方法名字
    public void GameShowReward(string event_str)
    {
       
        event_reward = event_str;
        UI_ShowRewardedVideo();
    }
    /// <summary>
    ///  当玩家看广告的时候调用
    /// </summary>
    void OnPlayerAds()
    {
        
    }

    public void UI_ShowRewardedVideo()
    {
        if (FancyMob.IsRewardedVdieoAdAvailable())
        {
            // OnRewardedVideoComplete is called back with a flag saying whether the reward was
            // earned.
            FancyMob.ShowRewardedVideoAd(0, OnRewardedVideoComplete);
        }
        else
        {
            Debug.Log("广告不可用");
            // When no rewarded video is ready, MainPanel shows the player a tip and no reward
            // event is broadcast.
            MainPanel.Instace.OnSendTipBoxUI("广告未加载");
        }
    }
    // 显示插屏广告
    public void UI_ShowIntersitial()
    {
        if (FancyMob.IsInterstitialAdAvailable())
        {
            FancyMob.ShowInterstitialAd();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    // 显示全屏广告
    public void UI_ShowFullscreenVideo()
    {
        if (FancyMob.IsFullscreenVideoAdAvailable())
        {
            FancyMob.ShowFullscreenVideoAd();
            OnPlayerAds();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    // 显示banner广告
    public void UI_ShowBanner()
    {
        if (FancyMob.IsBannerAdAvailable())
        {
            FancyMob.ShowBannerAd(true);
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    // 隐藏banner广告
    public void UI_HideBanner()
    {
        // Hiding is also gated on banner availability, so when the SDK reports no banner the call
        // only logs.
        if (FancyMob.IsBannerAdAvailable())
        {
            FancyMob.HideBannerAd();
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }

    // 显示开屏广告
    public void UI_ShowSplash()
    {
        if (FancyMob.IsSplashAdAvailable())
        {
            FancyMob.ShowSplashAd(null, true);
        }
        else
        {
            Debug.Log("广告不可用");
        }
    }    

    // 上报测试事件
    public void UI_SendTestEvent()
    {
        if (FancyMob.IsAnalyticsEnabled())
        {
            FancyMob.TrackCustomEvent("test_event");
        }
        else
        {
            Debug.Log("统计不可用");
        }

    }

    /// <summary>
    ///  在游戏中上报统计指定要上报的事件
    /// </summary>
    /// <param name="test_event"></param>
    public void Game_SendTestEvent(string test_event)
    {
        if (FancyMob.IsAnalyticsEnabled())
        {
            Debug.Log("<color=red>统计事件========0=============</color>" + test_event);
            FancyMob.TrackCustomEvent(test_event);
        }
        else
        {
            Debug.Log("统计不可用=======");
        }

    }
    /// <summary>
    /// Overload that passes an extra string to TrackCustomEvent along with the event name; its log
    /// tag says 1 instead of 0, so the two overloads can be told apart in the console.
    /// </summary>
    public void Game_SendTestEvent(string test_event, string ent)
    {
        if (FancyMob.IsAnalyticsEnabled())
        {
            Debug.Log("<color=red>统计事件=========1============</color>" + test_event);
            FancyMob.TrackCustomEvent(test_event, ent);
        }
        else
        {
            Debug.Log("统计不可用=======");
        }

    }

    private void OnRewardedVideoComplete(bool success)
    {
        Debug.Log($"[激励]广告完成，领取奖励结果: {success}");
        if (success)
        {
            // Broadcasts only when a listener is registered under event_reward in
            // Messenger.eventTable; a name with no listener is skipped.
            if (Messenger.eventTable.ContainsKey(event_reward))
            {
                Messenger.Broadcast(event_reward);                
            }
            OnPlayerAds();
        }
    }

    private void CheckServerConfig()
    {
        StartCoroutine(AdsServerConfig.CheckServerConfig(OnServerConfigResponse));
    }
    void OnServerConfigResponse(ConfigResponse response)
    {
        if (response != null)
        {
            JsonUtility.ToJson(response);
        }
    }
    // 初始化完成回调
    void OnFancyMobInitialized()
    {
        if (!FancyMob.IsAdsServiceEnabled())
        {
            Debug.LogWarning("广告服务未开启");
            return;
        }
    }
    /// <summary>
    ///  开始游戏的记录
    /// </summary>
    /// <param name="_level"></param>
    public void OnGameStart(string _level)
    {
        FancyMob.OnGameStarted(_level);
    }
    /// <summary>
    ///  失败游戏中调用
    /// </summary>
    /// <param name="_level"></param>
    public void OnGameFailed(string _level)
    {
        FancyMob.OnGameFailed(_level);
    }
    /// <summary>
    ///  胜利游戏中调用
    /// </summary>
    /// <param name="_level"></param>
    public void OnGameFinished(string _level)
    {
        FancyMob.OnGameFinished(_level);
    }

}
