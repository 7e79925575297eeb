/*
 * Handles taps on the special-delivery buttons while the player bowls. Each button either spends
 * one stored ball of its kind and tells the bowling UI which delivery to bowl, or, when none are
 * left, offers a rewarded video in a modal prompt. While the tutorial's special-ball step is on
 * screen, every non-yorker button hands off to yorkerBtn, which grants a yorker at no cost and
 * hides that step. Each popup freezes play with Time.timeScale = 0, and its dismiss path sets the
 * scale back to 0.9. When the device is offline or no video is ready, an alert is shown instead.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpecialBallPanel : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake so other scripts can reach the panel; if more than one panel
    /// wakes, the last one assigned wins.
    /// </summary>
    public static SpecialBallPanel instance;
    public Animator[] FTUEspecialBall;

    public void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Button handler for the googly delivery; the flipper, carrom, doosra and reverse-swing
    /// handlers below follow the same decision chain with their own counter and enum value.
    /// </summary>
    public void googlyBtn()
    {
        // During the tutorial's special-ball step the tap is redirected, so the player always
        // bowls a yorker there and no googly is spent.
        if (TutorialManager.IsFTUEActive && TutorialManager.instance.showSpecialBallGO.activeSelf)
        {
            yorkerBtn();
        }

        else
        {
            // Stock check: with googlys = 3 the branch runs, the counter drops to 2, setInventory
            // stores the new totals, and the on-screen counts are refreshed to match.
            if (InventoryData.instance.googlys > 0)
            {
                // These two fields on BowlingUser.bUI are how the chosen special delivery is
                // handed to the bowling flow: one marks that a special shot was requested, the
                // other says which kind.
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.googly;
                InventoryData.instance.googlys -= 1;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();
            }

            else
            {
                // Out of stock, so a video is the only way to get one; without a connection the
                // player gets an alert rather than an ad prompt.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (Adscalls.instance.isVideoAdAvailable())
                    {
                        // Skips the prompt if the modal is already open, so repeated taps can't
                        // stack prompts or re-run the pause.
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                        {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            // Play is frozen while the player decides; only the NO callback in
                            // this method restores the time scale.
                            Time.timeScale = 0.0f;
                            // The first callback runs on YES and the second on NO; the button
                            // labels are passed last.
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Googly Ball. ", () =>
                            {
                                // Tags the ad request so analytics can tell which button triggered
                                // the video; of the prompts here, only the googly one also sets
                                // adLocation and adType and calls updatelastShownRvDelta.
                                AnalyticsEventSystem.instance.vidoePlace = "googlyBall";
                                AnalyticsEventSystem.instance.adLocation = "googlyBall";
                                AnalyticsEventSystem.instance.adType = "rewardedVideo";
                                AdSystem.instance.updatelastShownRvDelta();
                                Adscalls.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () =>
                            {
                                // Declining resumes play at 0.9 rather than 1, which is the
                                // running speed every dismiss path in this class returns to.
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }
                    }
                    else
                    {
                        RewardVideoAdIsNotAvailable();
                    }
                }
                else
                {
                    InternetConnectionPopUp();
                }
            }
        }
    }


    /// <summary>
    /// Flipper handler; same flow as googlyBtn, keyed on the flippers counter.
    /// </summary>
    public void flipperBtn()
    {

        if (TutorialManager.IsFTUEActive && TutorialManager.instance.showSpecialBallGO.activeSelf)
        {
            yorkerBtn();
        }

        else
        {
            if (InventoryData.instance.flippers > 0)
            {
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.flipper;
                InventoryData.instance.flippers -= 1;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();
            }

            else
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (Adscalls.instance.isVideoAdAvailable())
                    {
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                        {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            Time.timeScale = 0.0f;
                            // The YES callback only tags the video place before showing the ad and
                            // closing the modal.
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Flipper Ball. ", () =>
                            {
                                AnalyticsEventSystem.instance.vidoePlace = "flipperBall";

                                Adscalls.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () =>
                            {
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }
                    }
                    else
                    {
                        RewardVideoAdIsNotAvailable();
                    }
                }
                else
                {
                    InternetConnectionPopUp();
                }
            }
        }
    }

    /// <summary>
    /// Carrom handler; same flow as googlyBtn, using the carrom_Bowls counter.
    /// </summary>
    public void carromBtn()
    {
        if (TutorialManager.IsFTUEActive && TutorialManager.instance.showSpecialBallGO.activeSelf)
        {
            yorkerBtn();
        }

        else
        {
            if (InventoryData.instance.carrom_Bowls > 0)
            {
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.carrom;
                InventoryData.instance.carrom_Bowls -= 1;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();

            }

            else
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (Adscalls.instance.isVideoAdAvailable())
                    {
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                        {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            Time.timeScale = 0.0f;
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Carrom Ball. ", () =>
                            {
                                AnalyticsEventSystem.instance.vidoePlace = "carromBall";

                                Adscalls.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () =>
                            {
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }
                    }
                    else
                    {
                        RewardVideoAdIsNotAvailable();
                    }
                }
                else
                {
                    InternetConnectionPopUp();
                }
            }
        }
    }



    /// <summary>
    /// Doosra handler; same flow as googlyBtn, using the doosras counter.
    /// </summary>
    public void doosraBtn()
    {
        if (TutorialManager.IsFTUEActive && TutorialManager.instance.showSpecialBallGO.activeSelf)
        {
            yorkerBtn();
        }

        else
        {
            if (InventoryData.instance.doosras > 0)
            {
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.doosra;
                InventoryData.instance.doosras -= 1;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();

            }

            else
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (Adscalls.instance.isVideoAdAvailable())
                    {
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                        {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            Time.timeScale = 0.0f;
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Doosra Ball. ", () =>
                            {
                                AnalyticsEventSystem.instance.vidoePlace = "doosraBall";

                                Adscalls.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () =>
                            {
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }
                    }
                    else
                    {
                        RewardVideoAdIsNotAvailable();
                    }
                }
                else
                {
                    InternetConnectionPopUp();
                }
            }
        }
    }



    /// <summary>
    /// Yorker handler, and the target of every other handler during the tutorial's special-ball
    /// step.
    /// </summary>
    public void yorkerBtn()
    {

        // && binds tighter than ||, so this reads "stock > 0, or tutorial step showing". With
        // yorkers = 0 and the step on screen it still grants a yorker; with yorkers = 2 outside
        // the tutorial it spends one.
        if (InventoryData.instance.yorkers > 0 || TutorialManager.IsFTUEActive && TutorialManager.instance.showSpecialBallGO.activeSelf)
        {
            BowlingUser.bUI.hasPressedSpecialShot = true;
            BowlingUser.bUI.sbp = SpecialBallProperty.yorker;
            // The tutorial check comes first, so a tutorial yorker never touches the counter even
            // if stock exists; the step is hidden instead so the free grant can't repeat.
            if (TutorialManager.IsFTUEActive && TutorialManager.instance.showSpecialBallGO.activeSelf)
                TutorialManager.instance.hideSpecialBall();
            else
            {
                // The counter is decremented and saved only outside the tutorial, e.g. 2 becomes
                // 1.
                InventoryData.instance.yorkers -= 1;
                InventoryData.instance.setInventory();
            }

            // The refresh runs on both branches, keeping the displayed counts in step with the
            // inventory.
            InGameIAPElements.instance.refreshIAPInventoryText();
        }

        else
        {
            // No yorkers and no tutorial step: fall through to the same connectivity and video
            // checks the other buttons use.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (Adscalls.instance.isVideoAdAvailable())
                {
                    if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                    {
                        ModalPanel.Instance().modalPanelObject.SetActive(true);
                        Time.timeScale = 0.0f;
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Yorker Ball. ", () =>
                        {
                            AnalyticsEventSystem.instance.vidoePlace = "yorkerBall";

                            Adscalls.instance.ShowRewardedVideoAds();
                            ModalPanel.Instance().ClosePanel();
                        }, () =>
                        {
                            Time.timeScale = 0.9f;
                            ModalPanel.Instance().ClosePanel();
                        }, "YES", "NO");
                    }
                }
                else
                {
                    RewardVideoAdIsNotAvailable();
                }
            }
            else
            {
                InternetConnectionPopUp();
            }
        }
    }

    /// <summary>
    /// Reverse-swing handler; same flow as googlyBtn, using the reverse_Swings counter.
    /// </summary>
    public void reverseSwingBtn()
    {
        if (TutorialManager.IsFTUEActive && TutorialManager.instance.showSpecialBallGO.activeSelf)
        {
            yorkerBtn();
        }

        else
        {
            if (InventoryData.instance.reverse_Swings > 0)
            {
                BowlingUser.bUI.hasPressedSpecialShot = true;
                BowlingUser.bUI.sbp = SpecialBallProperty.reverseSwing;
                InventoryData.instance.reverse_Swings -= 1;
                InventoryData.instance.setInventory();
                InGameIAPElements.instance.refreshIAPInventoryText();
            }

            else
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (Adscalls.instance.isVideoAdAvailable())
                    {
                        if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                        {
                            ModalPanel.Instance().modalPanelObject.SetActive(true);
                            Time.timeScale = 0.0f;
                            ModalPanel.Instance().Choice("Watch Video To Get 1 Reverse Swing Ball. ", () =>
                            {
                                // The tag string here differs from the button's label text; it is
                                // what gets reported to analytics.
                                AnalyticsEventSystem.instance.vidoePlace = "reverse_SwingsBall";

                                Adscalls.instance.ShowRewardedVideoAds();
                                ModalPanel.Instance().ClosePanel();
                            }, () =>
                            {
                                Time.timeScale = 0.9f;
                                ModalPanel.Instance().ClosePanel();
                            }, "YES", "NO");
                        }
                    }
                    else
                    {
                        RewardVideoAdIsNotAvailable();
                    }
                }
                else
                {
                    InternetConnectionPopUp();
                }
            }
        }
    }



    /// <summary>
    /// Alert shown when a stock-out happens with no network; it freezes play until the player
    /// acknowledges it.
    /// </summary>
    private void InternetConnectionPopUp()
    {
        Time.timeScale = 0.0f;

        // The OKAY callback restores the 0.9 time scale and plays the button sound; closing the
        // alert is left to Alert itself.
        ModalPanel.Instance().Alert("You don't have internet connection.", () =>
        {
            Time.timeScale = 0.9f;
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        }, "OKAY");
    }


    /// <summary>
    /// Alert shown when the device is online but Adscalls reports no rewarded video ready; it
    /// freezes play the same way as the offline alert.
    /// </summary>
    private void RewardVideoAdIsNotAvailable()
    {
        Time.timeScale = 0.0f;
        ModalPanel.Instance().Alert("No Reward Videos Available to show.", () =>
        {
            // Dismissing the alert resumes at the same 0.9 speed as the other dismiss paths and
            // plays the button-press sound.
            Time.timeScale = 0.9f;
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        }, "OKAY");
    }
}
