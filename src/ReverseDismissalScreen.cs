/*
 * Pauses play to offer the player a way to cancel a dismissal in exchange for watching an ad. show
 * freezes time, disables the pause button and names the player at risk; hide reverses each of
 * these steps. saveWicketButton tries a rewarded video, then an interstitial, and with neither
 * falls through to alertForNoInternet, which grants the save directly when the device is online.
 * callback_rewardedSaveWicket grants a save only while the awarded count is below noOfWicketSaves
 * and the AI is not batting, the same test canUserSaveWickets reports.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ReverseDismissalScreen : MonoBehaviour
{
    public static ReverseDismissalScreen instance;
    public bool isVisible;
    public GameObject parentPanel, pauseBtn;
    public Text message;
    // Use this for initialization
    public void Awake()
    {
        instance = this;
    }

    public void show()
    {
        MyDebug._log("ReverseDismissalScreen : show()");
        Time.timeScale = 0;
        parentPanel.SetActive(true);
        pauseBtn.GetComponent<Button>().enabled = false;
        isVisible = true;
        // isOut decides whose name appears: the current batsman's when it is set, otherwise the
        // runner's.
        this.message.text = string.Format("Want to save {0} from getting out?", ((Match.mmd.currentInnings.battingTeam.currentBatsman.isOut) ? 
            Match.mmd.currentInnings.battingTeam.currentBatsman.info.name : Match.mmd.currentInnings.battingTeam.runner.info.name));
    }
    public void hide()
    {
        isVisible = false;
        MyDebug._log("ReverseDismissalScreen : hide()");
        pauseBtn.GetComponent<Button>().enabled = true;
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
        parentPanel.SetActive(false);
    }

    public void saveWicketButton()
    {
        MyDebug._log("ReverseDismissalScreen : saveWicketButton()");
        Adscalls.instance.logSpotIndex("RV_SaveWicket", Adscalls.VIDEO);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // OK goes through backButton, which hides the screen and resumes play without granting
            // a save.
            ModalPanel.Instance().Alert("Unable to find internet connection.\nCheck your connection and retry", () =>
            {
                backButton();
            }, "OK");
            return;
        }
        if (Adscalls.instance.isVideoAdAvailable())
        {

            AnalyticsEventSystem.instance.vidoePlace = "RV_SaveWicket";

            AnalyticsEventSystem.instance.adLocation = "RV_SaveWicket";
            AnalyticsEventSystem.instance.adType = "rewardedVideo";
            AdSystem.instance.showRewardedVideo();
            AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_SaveWicket", "yes");
        }

        else
        {
             if (Adscalls.instance.isInterstitialAdAvailable())
            {
                Adscalls.instance.logSpotIndex("RV_SaveWicket", Adscalls.INTERSTITIAL);
                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_SaveWicket", "no");
                AnalyticsEventSystem.instance.adLocation = "RV_SaveWicket";
                AnalyticsEventSystem.instance.vidoePlace = "RV_SaveWicket";
                AnalyticsEventSystem.instance.interstitialAdSpotLocation = "RV_SaveWicket";
                AnalyticsEventSystem.instance.adType = "interstitial";
                AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", "RV_SaveWicket", "yes");
                AdSystem.instance.showRewardedInterstitial();
            }
            else
            {
                AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", "RV_SaveWicket", "no");
                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_SaveWicket", "no");
                StartCoroutine(alertForNoInternet());
            }

        }
    }

    public IEnumerator alertForNoInternet()
    {
        // Defers the reachability check by one frame, so the alert or the grant happens after
        // saveWicketButton has returned.
        yield return 0;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ModalPanel.Instance().Alert("Unable to find internet connection.\nCheck your connection and retry", () =>
            {
                backButton();
            }, "OK");
        }
        else
        {
            callback_rewardedSaveWicket();
        }
    }
    public void callback_rewardedSaveWicket()
    {
        // With noOfWicketSaves 2, the first two calls set hasSaveWicket and raise the count to 1
        // then 2; a third call, or any call while the AI bats, pins the count at 2 and clears
        // hasSaveWicket, so canUserSaveWickets then returns false.
        if (Match.mmd.powers.timesAwardedSaveWicket < Match.mmd.powers.noOfWicketSaves && !Match.mmd.currentInnings.isAIBatting)
        {
            Match.mmd.powers.hasSaveWicket = true;
            Match.mmd.powers.timesAwardedSaveWicket++;
        }
        else
        {
            Match.mmd.powers.timesAwardedSaveWicket = Match.mmd.powers.noOfWicketSaves;
            Match.mmd.powers.hasSaveWicket = false;
        }
        hide();
    }

    public bool canUserSaveWickets()
    {
        if (Match.mmd.powers.timesAwardedSaveWicket < Match.mmd.powers.noOfWicketSaves && !Match.mmd.currentInnings.isAIBatting)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void backButton()
    {
        MyDebug._log("ReverseDismissalScreen:backButton()");
        hide();
    }
}
