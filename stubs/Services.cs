// Stand-ins for the ad, billing, sign-in and analytics services: MoPub, Heyzap, the Google plugin,
// the in-app purchase plugin, the Play Games wrapper, Google Analytics and Flurry. They print what
// they would send; none of them reaches a server.
using System;
using UnityEngine;

public enum MoPubAdPosition { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class MoPubAds
{
    public const string _RemoveAdPrefs = "RemoveAds";
    public const string _bannerAdUnitId = "banner-ad-unit";
    public const string _interstitialOnStartId = "interstitial-on-start";
    public const string _interstitialOnGpEndId = "interstitial-on-gameplay-end";
    public const string _HeyZappVideoRewardId = "rewarded-video";

    public static void initBanner(string adUnitId, MoPubAdPosition position) => Console.WriteLine($"Ads: banner {adUnitId} at {position}");
    public static void loadAd(string adUnitId) => Console.WriteLine("Ads: load interstitial " + adUnitId);
    public static void showBanner() => Console.WriteLine("Ads: show banner");
    public static void destroyBanner() => Console.WriteLine("Ads: destroy banner");
    public static void showAd(string adUnitId) => Console.WriteLine("Ads: show interstitial " + adUnitId);
    public static void initializeRewardVideo(string adUnitId) => Console.WriteLine("Ads: init rewarded video " + adUnitId);

    /// <summary>
    /// Every request reports the video available at once, inside this call, through the Heyzap
    /// listener; a real ad network answers only after fetching an ad.
    /// </summary>
    public static void requestRewardVideo(string adUnitId)
    {
        Console.WriteLine("Ads: request rewarded video " + adUnitId);
        Heyzap.HZIncentivizedAd.Report("available", adUnitId);
    }

    public static void showRewardVideo(string adUnitId)
    {
        Console.WriteLine("Ads: show rewarded video " + adUnitId);
        foreach (string state in new[] { "show", "incentivized_result_complete", "hide" })
            Heyzap.HZIncentivizedAd.Report(state, adUnitId);
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void ShowDebugLogs() => Console.WriteLine("Heyzap: debug logs on");
    }

    public static class HZIncentivizedAd
    {
        static Action<string, string> listener;
        public static void SetDisplayListener(Action<string, string> displayListener) => listener = displayListener;
        internal static void Report(string state, string tag) => listener?.Invoke(state, tag);
    }
}

/// <summary>Rewarded videos and sign-in: a load always succeeds, a shown video always rewards, sign-in stays signed out.</summary>
public class GooglePlugin : MonoBehaviour
{
    public static Action onRewardedVideoAdLoadedEvent, onRewardedEvent, onRewardedVideoAdFailedToLoadEvent;

    public void InitRewardedVideoAd() => Debug.Log("GooglePlugin: init rewarded video");

    public void LoadRewardedVideo()
    {
        Debug.Log("GooglePlugin: load rewarded video");
        onRewardedVideoAdLoadedEvent?.Invoke();
    }

    public void ShowRewardedVideo()
    {
        Debug.Log("GooglePlugin: show rewarded video");
        onRewardedEvent?.Invoke();
    }

    public void SignIn() => Debug.Log("GooglePlugin: sign-in attempted, not signed in");
}

/// <summary>The store's purchase callback. Nothing here raises it: every purchase stays unpaid.</summary>
public static class IAPPlugin
{
    public static Action<string> onPurchaseSuccessfullEvent;
}

public class GooglePlayCenterWrapper : MonoBehaviour
{
    public static GameObject googlePlayObject;
    void Awake() => googlePlayObject = gameObject;
}

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
    public static GoogleAnalyticsV4 getInstance() => instance;
    public void LogScreen(string title) => Console.WriteLine("Analytics: screen " + title);
}

namespace Analytics
{
    public class Flurry
    {
        public static Flurry Instance { get; } = new Flurry();
        public void StartSession(string androidApiKey, string iosApiKey) => Console.WriteLine("Flurry: session started");
        public void LogEvent(string eventName) => Console.WriteLine("Flurry: event " + eventName);
    }
}
