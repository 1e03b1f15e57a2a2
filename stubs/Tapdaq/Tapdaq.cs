// Stand-in for the Tapdaq ads SDK (namespace Tapdaq): no ads are fetched or shown. Init raises
// TapdaqConfigLoaded, a Load* call makes its placement ready (it stays ready after a show), a Show*
// call on a ready placement raises AdDidDisplay, then (rewarded video) RewardVideoValidated with a
// valid reward, then AdClosed, each with the placement's tag. ShowBanner raises AdDidDisplay with a banner event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
    public enum TDStatus { TRUE, FALSE, UNKNOWN }
    public enum TDMBannerSize { TDMBannerSizeStandard, TDMBannerSizeSmart }
    public enum TDBannerPosition { Top }

    public class TDAdError { }

    public class TDAdEvent
    {
        public string adType;
        public string tag;

        public TDAdEvent(string adType, string tag) { this.adType = adType; this.tag = tag; }
        public bool IsInterstitialEvent() { return adType == "INTERSTITIAL"; }
        public bool IsVideoEvent() { return adType == "VIDEO"; }
        public bool IsRewardedVideoEvent() { return adType == "REWARD_AD"; }
        public bool IsBannerEvent() { return adType == "BANNER"; }
    }

    public class TDVideoReward
    {
        public string Tag;
        public string RewardName;
        public int RewardAmount;
        public bool RewardValid;
        public string RewardJson;
    }

    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        // The stand-in's config never fails to load, so these handlers are not kept.
        public static event Action<TDAdError> TapdaqConfigFailedToLoad { add { } remove { } }
        public static event Action<TDAdEvent> AdAvailable;
        public static event Action<TDAdEvent> AdDidDisplay;
        public static event Action<TDAdEvent> AdClosed;
        public static event Action<TDVideoReward> RewardVideoValidated;

        // The compiler drops "= null" initializers, so a re-run of the type initializer clears the handlers here.
        static TDCallbacks() { TapdaqConfigLoaded = null; AdAvailable = null; AdDidDisplay = null; AdClosed = null; RewardVideoValidated = null; }

        internal static void ConfigLoaded() { if (TapdaqConfigLoaded != null) TapdaqConfigLoaded(); }
        internal static void Available(TDAdEvent e) { if (AdAvailable != null) AdAvailable(e); }
        internal static void Displayed(TDAdEvent e) { if (AdDidDisplay != null) AdDidDisplay(e); }
        internal static void Closed(TDAdEvent e) { if (AdClosed != null) AdClosed(e); }
        internal static void Validated(TDVideoReward r) { if (RewardVideoValidated != null) RewardVideoValidated(r); }
    }

    public static class AdManager
    {
        // "TYPE:placement" of every loaded placement.
        static HashSet<string> loaded = new HashSet<string>();
        static bool bannerReady;

        // The compiler drops "= false" initializers, so a re-run of the type initializer resets it here.
        static AdManager() { bannerReady = false; }

        public static void Init() { Debug.Log("Tapdaq stand-in: Init"); TDCallbacks.ConfigLoaded(); }

        public static void InitWithConsent(TDStatus isConsentGiven, TDStatus isAgeRestrictedUser, TDStatus isCCPA)
        {
            Debug.Log("Tapdaq stand-in: InitWithConsent(" + isConsentGiven + ", " + isAgeRestrictedUser + ", " + isCCPA + ")");
            TDCallbacks.ConfigLoaded();
        }

        public static void LaunchMediationDebugger() { Debug.Log("Tapdaq stand-in: mediation debugger"); }
        public static void OnApplicationPause(bool pauseStatus) { Debug.Log("Tapdaq stand-in: OnApplicationPause(" + pauseStatus + ")"); }

        public static void LoadInterstitial(string tag) { Load("INTERSTITIAL", tag); }
        public static void LoadVideo(string tag) { Load("VIDEO", tag); }
        public static void LoadRewardedVideo(string tag) { Load("REWARD_AD", tag); }
        public static bool IsInterstitialReady(string tag) { return loaded.Contains("INTERSTITIAL:" + tag); }
        public static bool IsVideoReady(string tag) { return loaded.Contains("VIDEO:" + tag); }
        public static bool IsRewardedVideoReady(string tag) { return loaded.Contains("REWARD_AD:" + tag); }
        public static void ShowInterstitial(string tag) { Show("INTERSTITIAL", tag); }
        public static void ShowVideo(string tag) { Show("VIDEO", tag); }
        public static void ShowRewardVideo(string tag) { Show("REWARD_AD", tag); }

        public static void RequestBanner(TDMBannerSize size) { Debug.Log("Tapdaq stand-in: banner requested (" + size + ")"); bannerReady = true; }
        public static bool IsBannerReady() { return bannerReady; }
        public static void ShowBanner(TDBannerPosition position)
        {
            Debug.Log("Tapdaq stand-in: banner shown at " + position);
            TDCallbacks.Displayed(new TDAdEvent("BANNER", position.ToString()));
        }
        public static void HideBanner() { Debug.Log("Tapdaq stand-in: banner hidden"); }

        static void Load(string type, string tag)
        {
            loaded.Add(type + ":" + tag);
            TDCallbacks.Available(new TDAdEvent(type, tag));
        }

        static void Show(string type, string tag)
        {
            if (!loaded.Contains(type + ":" + tag)) {
                Debug.Log("Tapdaq stand-in: " + type + " '" + tag + "' is not loaded, nothing shown");
                return;
            }
            Debug.Log("Tapdaq stand-in: showing " + type + " '" + tag + "'");
            TDCallbacks.Displayed(new TDAdEvent(type, tag));
            if (type == "REWARD_AD")
                TDCallbacks.Validated(new TDVideoReward { Tag = tag, RewardName = "reward", RewardAmount = 1, RewardValid = true, RewardJson = "{}" });
            TDCallbacks.Closed(new TDAdEvent(type, tag));
        }
    }
}
