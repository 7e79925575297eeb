/*
 * Offers the human batting side a forced no-ball at evenly spaced overs and grants it after an ad.
 * ShowFreeHitButton divides the match's overs by the number of forced no-balls to get an interval,
 * raises a shared flag in Match.mmd.powers when play reaches or skips past an interval start, and
 * shows a panel while that flag holds. FreeHitButton tries a rewarded video, then an interstitial,
 * then either a direct grant or an alert. callback_FreeHit clears the flag, hides both panels and
 * makes BowlingAI bowl a no-ball. Test matches show ForceNoBallPanel in place of FreeHitPanel.
 */
using UnityEngine;
using UnityEngine.Events;


public class ForcedFreeHit : MonoBehaviour
{
    /// <summary>
    /// Set to the last instance whose Awake ran; other scripts reach this component through it.
    /// </summary>
    public static ForcedFreeHit FFH;


    /// <summary>
    /// When true and neither ad type is available while online, the free hit is granted straight
    /// away with no ad shown.
    /// </summary>
    public bool GiveRewardsEvenifAdsNotAvaliable = false;

    [Header("FreeHit ball Panel")]
    public GameObject FreeHitPanel;
    
    [Header("Force No Ball Panel")]
    public GameObject ForceNoBallPanel;


    /// <summary>
    /// Local copy of the shared toshowFreeHitPanel flag, used to decide whether a panel opens on
    /// this call.
    /// </summary>
    private bool showAdPanel = false;

    /// <summary>
    /// Overs between offers; zero turns off both trigger checks.
    /// </summary>
    private int InOvers;
    /// <summary>
    /// Over number seen on the previous ShowFreeHitButton call, used to detect that simulated play
    /// crossed an interval start.
    /// </summary>
    private int previousOver;
    private int currentOver;
    private void Awake()
    {
        FFH = this;
    }

    private void Start()
    {
        Reset();
    }

    public void Reset()
    {
        FreeHitPanel.SetActive(false);
        ForceNoBallPanel.SetActive(false);
    }

    /// <summary>
    /// True when the current over's previousBall is flagged as simulated.
    /// </summary>
    public bool checkifSimulated()
    {
        if (Match.mmd.currentInnings.overManager.currentOver.previousBall.isSimulated)
        {
            return true;
        }
        return false;
    }
   
    public void ShowFreeHitButton()
    {
        InOvers = 0;
    
        // Both counts are whole numbers here: with 20 overs and 4 forced no-balls InOvers is 20 /
        // 4 = 5, and 20 overs with 3 gives 6 by integer division.
        if (Mathf.RoundToInt(Match.mmd.powers.noOfForcedNoballs) != 0)
        {
            InOvers = Match.mmd.noOfOvers / Mathf.RoundToInt(Match.mmd.powers.noOfForcedNoballs);
        }

        currentOver = Match.mmd.currentInnings.overManager.currentOver.overNo;


        // if AI batting then dont popup
        if (!Match.mmd.currentInnings.isAIBatting)
        {
            MyDebug._log("IN main");
            int ov = Match.mmd.currentInnings.overManager.currentOver.overNo;

            if (Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
            {
                MyDebug._log(string.Format("In update : {0} || {1}", ov, InOvers));
                //call the panel at the closest over as possible
                if (InOvers != 0)
                {
                    // Fires at the first ball of over 1, then every InOvers overs after it: with
                    // InOvers 5 that is overs 1, 6, 11 and 16.
                    if ((ov -1)% InOvers == 0)
                    {
                        showAdPanel = true;
                        Match.mmd.powers.toshowFreeHitPanel = showAdPanel;
                    }
                }
            }
            else
            {
                if (checkifSimulated() && InOvers != 0)
                {
                    // Simulated balls can jump past the exact start over, so interval buckets are
                    // compared instead: with InOvers 5, previousOver 3 gives (3 - 1) / 5 = 0 and
                    // currentOver 7 gives 6 / 5 = 1, so the panel is flagged.
                    if ((previousOver - 1) / InOvers != (currentOver - 1) / InOvers)
                    {
                        showAdPanel = true;
                        Match.mmd.powers.toshowFreeHitPanel = showAdPanel;
                    }
                }

                // Reloaded from the shared flag so that an offer raised earlier in the over and
                // not yet taken keeps showing on later balls.
                showAdPanel = Match.mmd.powers.toshowFreeHitPanel;

            }

            if (showAdPanel)
            {
                MyDebug._log("Final show ad");
                if (Match.mmd.gameMode.mode == Mode.TEST)
                {
                    ForceNoBallPanel.SetActive(true);
                }
                else
                {
                    FreeHitPanel.SetActive(true);
                }
            }
        }
        
        // Updated even when the AI bats so the next call compares against the latest over.
        previousOver = currentOver;

    }

    public void HideFreeHitButton()
    {
        FreeHitPanel.SetActive(false);
        ForceNoBallPanel.SetActive(false);
    }


    public void FreeHitButton()
    {
        Adscalls.instance.logSpotIndex("RV_ForcedFreeHit", Adscalls.VIDEO);
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Play is paused while the alert is open; its OK callback hides both panels and
            // restores the normal time scale.
            Time.timeScale = 0;
            ModalPanel.Instance().Alert("Unable to find internet connection.\nCheck your connection and retry",
                () =>
                {
                    HideFreeHitButton();
                    Time.timeScale = CustomBuildSettings.timeScale_Normal;
                }, "OK");
        }
        else
        {
            // A rewarded video is preferred; the interstitial is only tried when no video is
            // available.
            if (Adscalls.instance.isVideoAdAvailable())
            {
                AnalyticsEventSystem.instance.vidoePlace = "RV_ForcedFreeHit";
                
                AnalyticsEventSystem.instance.adLocation = "RV_ForcedFreeHit";
                AnalyticsEventSystem.instance.adType = "rewardedVideo";
                AdSystem.instance.showRewardedVideo();
                AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_ForcedFreeHit", "yes");
            }
   
             else
             {
                if (Adscalls.instance.isInterstitialAdAvailable())
                {
                    Adscalls.instance.logSpotIndex("RV_ForcedFreeHit", Adscalls.INTERSTITIAL);
                    AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_ForcedFreeHit", "no");
                    Debug.Log("3");
                    AnalyticsEventSystem.instance.adLocation = "RV_ForcedFreeHit";
                    AnalyticsEventSystem.instance.vidoePlace = "RV_ForcedFreeHit";
                    AnalyticsEventSystem.instance.interstitialAdSpotLocation = "RV_ForcedFreeHit";
                    AnalyticsEventSystem.instance.adType = "interstitial";
                    AdSystem.instance.showRewardedInterstitial();
                }
                else
                {
                    AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_ForcedFreeHit", "no");
                    AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", "RV_ForcedFreeHit", "no");

                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        Time.timeScale = 0;
                        ModalPanel.Instance().Alert("Unable to find internet connection.\nCheck your connection and retry",
                            () =>
                            {
                                HideFreeHitButton();
                                Time.timeScale = CustomBuildSettings.timeScale_Normal;
                            }, "OK");
                    }
                    else
                    {
                        if (GiveRewardsEvenifAdsNotAvaliable)
                        {
                            callback_FreeHit();
                        }
                        else
                        {
                            Time.timeScale = 0;
                            ModalPanel.Instance().Alert("Sorry Ads are not avaliable at the moment.\n",
                                () =>
                                {
                                    HideFreeHitButton();
                                    Time.timeScale = CustomBuildSettings.timeScale_Normal;
                                }, "OK");
                        }

                    }

                }
            }
        }
    }

    /// <summary>
    /// Grants the reward; clearing the shared flag first stops the next ShowFreeHitButton call from
    /// reopening the panel.
    /// </summary>
    public void callback_FreeHit()
    {
        showAdPanel = false;
        Match.mmd.powers.toshowFreeHitPanel = showAdPanel;
        HideFreeHitButton();
        BowlingAI.bAI.ForceNoBall();
    }
}
