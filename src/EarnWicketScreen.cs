/*
 * Runs the pause popup that offers one more wicket in exchange for watching an ad. show freezes
 * the game with timeScale 0 and hide restores the normal scale, so every way out goes through
 * hide. The button tries a rewarded video, then a rewarded interstitial; with neither available
 * but a connection present, it grants the wicket after one frame. Granting increments the shared
 * match counter that canUserEarnWickets compares against the allowed number of extensions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

public class EarnWicketScreen : MonoBehaviour
{
    public static EarnWicketScreen instance;

    public bool isVisible;
    public GameObject parentPanel;

    public Text message;

    public void Awake()
    {
        instance = this;
    }

    public void show()
    {

        MyDebug._log("EarnWicketScreen : show()");
        // Gameplay stays frozen while the popup is up; hide is the only place in this class that
        // restores time.
        Time.timeScale = 0f;

        parentPanel.SetActive(true);

        isVisible = true;
        message.text = "Want another wicket to continue match?";
    }

    public void hide()
    {
        isVisible = false;
        MyDebug._log("EarnWicketScreen : hide()");
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
        parentPanel.SetActive(false);
    }

    public void earnWicketButton()
    {
        MyDebug._log("EarnWicketScreen : earnWicketButton()");

        Adscalls.instance.logSpotIndex("RV_EarnWicket", Adscalls.VIDEO);
        // When offline, the alert's OK goes through backButton, which hides the screen without
        // awarding a wicket.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("Unable to find internet connection.\nCheck your connection and retry",
                                                                                                () =>
                                                                                                {
                                                                                                    backButton();
                                                                                                }, "OK");
        }
        else
        {

            // Video ads take priority, and the analytics fields are filled before the ad call.
            if (Adscalls.instance.isVideoAdAvailable())
            {
                AnalyticsEventSystem.instance.vidoePlace = "RV_EarnWicket";
                AnalyticsEventSystem.instance.adLocation = "RV_EarnWicket";
                AnalyticsEventSystem.instance.adType = "rewardedVideo";
                AdSystem.instance.showRewardedVideo();
                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_EarnWicket", "yes");
            }
            else if (Adscalls.instance.isInterstitialAdAvailable())
            {
                // Interstitial fallback: the video miss is logged as no, then the interstitial is
                // logged as yes before it is shown.
                Adscalls.instance.logSpotIndex("RV_EarnWicket", Adscalls.INTERSTITIAL);

                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_EarnWicket", "no");

                AnalyticsEventSystem.instance.adLocation = "RV_EarnWicket";
                AnalyticsEventSystem.instance.vidoePlace = "RV_EarnWicket";
                AnalyticsEventSystem.instance.interstitialAdSpotLocation = "RV_EarnWicket";
                AnalyticsEventSystem.instance.adType = "interstitial";

                AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", "RV_EarnWicket", "yes");
                AdSystem.instance.showRewardedInterstitial();
            }
            else
            {
                // With no ad of either kind, both are logged as no and the coroutine decides
                // whether to grant the wicket anyway.
                AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", "RV_EarnWicket", "no");
                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_EarnWicket", "no");
                StartCoroutine(alertForNoInternet());
            }


        }

    }
    public IEnumerator alertForNoInternet()
    {
        // Waits one frame; this kind of yield still advances while timeScale is 0.
        yield return 0;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("Unable to find internet connection.\nCheck your connection and retry",
                                                                                                () =>
                                                                {
                                                                    backButton();
                                                                }, "OK");

        }
        else
        {
            // Still connected but with no ad to show, the wicket is awarded without an ad.
            callback_rewardedEarnWicket();
        }
    }

    public void callback_rewardedEarnWicket()
    {
        // Example: with noOfWicketExtensions 2 and one earlier award, the count becomes 2; another
        // call would reach 3 and be clamped back to 2.
        Match.mmd.powers.timesAwardedEarnWicket++;
        if (Match.mmd.powers.timesAwardedEarnWicket > Match.mmd.powers.noOfWicketExtensions)
        {
            Debug.LogError("ThisShouldNeverBeReached, user recived more wicket extensions than set, the popup itself should not have come");
            Match.mmd.powers.timesAwardedEarnWicket = Match.mmd.powers.noOfWicketExtensions;
        }
        hide();
    }

    public bool canUserEarnWickets()
    {
        // True only while awards remain and the AI is not batting; for example, 1 of 1 used
        // returns false.
        if (Match.mmd.powers.timesAwardedEarnWicket < Match.mmd.powers.noOfWicketExtensions && !Match.mmd.currentInnings.isAIBatting)
        {
            return true;
        }
        return false;
    }


    public void backButton()
    {
        MyDebug._log("EarnWicketScreen:backButton()");
        hide();
    }
}
