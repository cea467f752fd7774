// Stand-in for the Fancy.Mob ad and analytics SDK, written for this project from the calls in AdsManager. Every call
// is logged; ads are ready and a rewarded video ends watched, unless adLoaded says no ad is loaded.
using System;
using System.Collections;
using UnityEngine;

namespace Fancy.Mob
{
    public static class FancyMob
    {
        /// <summary>False: no ad of any kind is loaded.</summary>
        public static bool adLoaded = true;

        static void Log(string call) => Debug.Log("[FancyMob] " + call);

        public static void Init(Action onInitialized) { Log("Init"); onInitialized?.Invoke(); }
        public static bool IsAdsServiceEnabled() => true;
        public static bool IsAnalyticsEnabled() => true;

        public static bool IsRewardedVdieoAdAvailable() => adLoaded;
        public static void ShowRewardedVideoAd(int placement, Action<bool> onComplete) { Log("ShowRewardedVideoAd " + placement); onComplete?.Invoke(true); }
        public static bool IsInterstitialAdAvailable() => adLoaded;
        public static void ShowInterstitialAd() => Log("ShowInterstitialAd");
        public static bool IsFullscreenVideoAdAvailable() => adLoaded;
        public static void ShowFullscreenVideoAd() => Log("ShowFullscreenVideoAd");
        public static bool IsBannerAdAvailable() => adLoaded;
        public static void ShowBannerAd(bool top) => Log("ShowBannerAd " + top);
        public static void HideBannerAd() => Log("HideBannerAd");
        public static bool IsSplashAdAvailable() => adLoaded;
        public static void ShowSplashAd(Action onClosed, bool fullScreen) { Log("ShowSplashAd"); onClosed?.Invoke(); }

        public static void TrackCustomEvent(string name) => Log("TrackCustomEvent " + name);
        public static void TrackCustomEvent(string name, string value) => Log("TrackCustomEvent " + name + " " + value);
        public static void OnGameStarted(string level) => Log("OnGameStarted " + level);
        public static void OnGameFailed(string level) => Log("OnGameFailed " + level);
        public static void OnGameFinished(string level) => Log("OnGameFinished " + level);
    }
}

namespace Fancy.Mob.Internal.Ads
{
    public class ConfigResponse
    {
        public bool adsEnabled = true;
    }

    public static class AdsServerConfig
    {
        // There is no ad server here: one frame passes, then the default configuration is answered.
        public static IEnumerator CheckServerConfig(Action<ConfigResponse> onResponse)
        {
            yield return null;
            onResponse(new ConfigResponse());
        }
    }
}
