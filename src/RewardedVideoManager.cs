/*
 * Sets up a rewarded video in Awake and requests one in Start with the reward button hidden. The
 * Heyzap display listener reports states as strings: "available" calls onLoaded, which shows the
 * button while 10 or fewer levels are recorded as unlocked, and "incentivized_result_complete"
 * calls onComplete, which has MenuScript unlock its first locked track. Other states only log.
 */
using UnityEngine;
using Heyzap;
public class RewardedVideoManager : MonoBehaviour
{
    public GameObject rewardedVideoButton;
    // Use this for initialization
    void Awake()
    {
        InitalizeVideo();
    }
    void Start()
    {
        Debug.Log("Rewarded video test start called");
        // Kept hidden until onLoaded decides.
        rewardedVideoButton.SetActive(false);
        LoadVideo();
    }

    public void InitalizeVideo()
    {
        MoPubAds.initializeRewardVideo(MoPubAds._HeyZappVideoRewardId);
        HeyzapAds.ShowDebugLogs();
        // States are matched by exact string; any state not listed is ignored.
        HZIncentivizedAd.SetDisplayListener((adState, adTag) =>
        {
            if (adState.Equals("show"))
                Debug.Log("*** Unity ***  Heyzap Showed *** ");

            if (adState.Equals("hide"))
                Debug.Log("*** Unity ***  Heyzap Hide *** ");

            if (adState.Equals("failed"))
                Debug.Log("*** Unity ***  Heyzap Fail to Show *** ");

            if (adState.Equals("available"))
            {
                Debug.Log("*** Unity ***  Heyzap Ad Available *** ");
                onLoaded();
            }

            if (adState.Equals("fetch_failed"))
                Debug.Log("*** Unity ***  Heyzap Ad Fetching Failed *** ");

            if (adState.Equals("audio_starting"))
                Debug.Log("*** Unity ***  Heyzap Audio Starting *** ");

            if (adState.Equals("audio_finished"))
                Debug.Log("*** Unity ***  Heyzap Audio Finished *** ");

            if (adState.Equals("incentivized_result_complete"))
            {
                Debug.Log("*** Unity ***  Heyzap Incentivised Result Complete  *** ");
                onComplete();
            }

            if (adState.Equals("incentivized_result_incomplete"))
                Debug.Log("*** Unity ***  Heyzap Incentivised Result In-Complete  *** ");
        });
    }

    public void LoadVideo()
    {
        Debug.Log("Load Rewarded video called");
        MoPubAds.requestRewardVideo(MoPubAds._HeyZappVideoRewardId);
    }

    public void ShowVideo()
    {
        Debug.Log("Show Video called");
        MoPubAds.showRewardVideo(MoPubAds._HeyZappVideoRewardId);
    }

    public void Fail()
    {
    }

    public void Failtoshow()
    {
    }

    public void onComplete()
    {
        // Relies on MenuScript.instance, which MenuScript.Start assigns.
        MenuScript.instance.VideoReward();
    }

    void onLoaded()
    {
        Debug.Log("Rewarded video loaded");
        // A missing TOTAL_UNLOCKED_LEVELS key reads as 0, which still shows the button; 11 or more
        // hides it.
        if (PlayerPrefs.GetInt(GameConstants.TOTAL_UNLOCKED_LEVELS) <= 10)
        {
            rewardedVideoButton.SetActive(true);
        }
        else
        {
            rewardedVideoButton.SetActive(false);
        }
    }
}
