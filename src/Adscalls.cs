using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's bridge to the ad SDK through ZZNSDK: whether a video or an interstitial is ready, showing one, and what happens
/// when it ends. A rewarded ad that plays to its end hands the reward to AdSystem; a closed ad runs the caller's callback.
/// isNSDK picks the publisher's mediation (ZZNSDK) over the MoPub path for availability, as onApiInit does for start-up.
/// </summary>
public class Adscalls : MonoBehaviour
{
    public static Adscalls instance;

    public const string VIDEO = "VIDEO";
    public const string INTERSTITIAL = "INTERSTITIAL";

    public bool isNSDK = true;

    bool isRewardedAd;
    Action onAdClosedCallback;
    readonly Dictionary<string, int> spotIndex = new Dictionary<string, int>();

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Counts each time a place asks for an ad of a kind and logs the count, e.g. the third video asked at "RV_SaveWicket".
    /// </summary>
    public void logSpotIndex(string location, string adType)
    {
        string key = location + "_" + adType;
        int index;
        spotIndex.TryGetValue(key, out index);
        index++;
        spotIndex[key] = index;
        MyDebug._aLog("AD_SYSTEM :: logSpotIndex ", location, adType, index);
    }

    public bool isVideoAdAvailable()
    {
        return ZZNSDK.instance != null && ZZNSDK.instance.isVideoAvailable();
    }

    public bool isInterstitialAdAvailable()
    {
        return isNSDK && ZZNSDK.instance != null && ZZNSDK.instance.IsReady();
    }

    public void ShowRewardedVideoAds()
    {
        if (!isVideoAdAvailable()) return;
        BeginAd(true, null);
        ZZNSDK.instance.ShowVideo();
    }

    public void ShowRewardedInterstitialAds()
    {
        if (!isInterstitialAdAvailable()) return;
        BeginAd(true, null);
        ZZNSDK.instance.ShowInterstitial();
    }

    public void ShowVideoAds(Action onClosed)
    {
        if (!isVideoAdAvailable()) return;
        BeginAd(false, onClosed);
        ZZNSDK.instance.ShowVideo();
    }

    public void ShowInterstitialAds(Action onClosed)
    {
        if (!isInterstitialAdAvailable()) return;
        BeginAd(false, onClosed);
        ZZNSDK.instance.ShowInterstitial();
    }

    void BeginAd(bool rewarded, Action onClosed)
    {
        isRewardedAd = rewarded;
        onAdClosedCallback = onClosed;
        SwitchKill.IsAdShowing = true;
    }

    // A video watched to its end earns the reward of a rewarded ad.
    public void onVideoFinished()
    {
        if (isRewardedAd)
        {
            isRewardedAd = false;
            AdSystem.instance.rewardUser();
        }
    }

    // A rewarded interstitial earns its reward once it is closed.
    public void onInterstitialClosed()
    {
        if (isRewardedAd)
        {
            isRewardedAd = false;
            AdSystem.instance.rewardUser();
        }
        onAdClosed();
    }

    public void onAdClosed()
    {
        SwitchKill.IsAdShowing = false;
        isRewardedAd = false;
        Action callback = onAdClosedCallback;
        onAdClosedCallback = null;
        if (callback != null)
        {
            callback();
        }
    }

    // An ad that could not be shown: nothing is earned and the caller's callback doesn't run.
    public void onAdFailed()
    {
        SwitchKill.IsAdShowing = false;
        isRewardedAd = false;
        onAdClosedCallback = null;
    }
}
