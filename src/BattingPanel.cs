/*
 * Handles the taps on the four special-shot buttons shown while batting. When the matching shot is
 * in stock, a tap arms that shot on the batsman input processor, spends one from the inventory,
 * marks the current ball as a special shot and updates the in-game purchase UI. When none is in
 * stock, the game is paused by setting Time.timeScale to 0. If the device is online and a rewarded
 * video is ready, the shared modal panel offers that video. Otherwise, one of two alerts explains
 * why no video can be offered. Awake publishes the component as a static instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BattingPanel : MonoBehaviour
{
    public GameObject Hitting_Shots_Strikes;
    public Animator FTUEspecialShot;
    /// <summary>
    /// Assigned in Awake, so it holds whichever BattingPanel woke most recently. The handlers below
    /// reach the inventory, input, ad and UI systems through their own static instances in the same
    /// way.
    /// </summary>
    public static BattingPanel instance;

    public void Awake()
    {
        instance = this;
    }

   /// <summary>
   /// Spends one helicopter shot if any are in stock and otherwise offers a rewarded video.
   /// reverseShotBtn, scoopShotBtn and upperCutShotBtn repeat these steps with their own inventory
   /// count, shot, selected-shot element and analytics tag.
   /// </summary>
   public void helicopterShotBtn()
    {
        if (InventoryData.instance.helicopters > 0)
        {

            // During the tutorial, a tap made while over 1 has no balls recorded returns before
            // anything changes. No shot is armed and nothing is spent.
            if (TutorialManager.IsFTUEActive)
            {
                if (Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
                {
                    return;
                }
            }
            

            // The shot is armed and the count is decremented only after the greater-than-zero
            // check, so this path never takes the stock below zero.
            BatsmanInputProcessor.bip.isSpecialShotAvailable = true;
            BatsmanInputProcessor.bip.specialShot = ShotSelector.ss.helicopterShot;
            InventoryData.instance.helicopters--;
            BallInformationHolder.ballInfo.ballchar.isSpecialShot = true;
            // setInventory is called after the decrement, so it receives the new count; the text
            // refresh that follows then shows that count.
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();
            // Clearing showBattingPanel happens only when a shot was actually spent; the early
            // tutorial return leaves it untouched.
            InGameIAPElements.instance.showBattingPanel = false;
            GameManager.gm.set_Transparency_Raycasttarget(InGameIAPElements.instance.helicopter_SelectedSpecialShot, 255);
        }
        else
        {
            // With no stock, an offline device gets the connection alert. An online device with no
            // video ready gets the no-video alert. Only an online device with a video ready
            // reaches the offer.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (Adscalls.instance.isVideoAdAvailable())
                {
                    // If the modal is already open, the tap does nothing, so a second offer cannot
                    // replace one that is still on screen.
                    if (!ModalPanel.Instance().modalPanelObject.activeSelf)
                    {

                        ModalPanel.Instance().modalPanelObject.SetActive(true);
                        // The game stays frozen while the offer is shown. Only the NO callback
                        // sets the time scale back to 0.9 here; YES starts the ad and leaves it at
                        // 0.
                        Time.timeScale = 0;
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Helicopter Shot. ", () =>
                        {
                            // The place tag is set before ShowRewardedVideoAds is called, so it is
                            // already in place while the video runs.
                            AnalyticsEventSystem.instance.vidoePlace = "helicopterShot";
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
    /// Same flow as helicopterShotBtn, using the reverses count, the reverse shot, the
    /// reverse-sweep selected-shot element and the "reverseShot" tag.
    /// </summary>
    public void reverseShotBtn()
    {
        if (InventoryData.instance.reverses > 0)
        {
            if (TutorialManager.IsFTUEActive)
            {
                if (Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
                {
                    return;
                }
            }

            BatsmanInputProcessor.bip.isSpecialShotAvailable = true;
            BatsmanInputProcessor.bip.specialShot = ShotSelector.ss.reverseShot;
            InventoryData.instance.reverses--;
            BallInformationHolder.ballInfo.ballchar.isSpecialShot = true;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();
            InGameIAPElements.instance.showBattingPanel = false;
            GameManager.gm.set_Transparency_Raycasttarget(InGameIAPElements.instance.reverseSweep_SelectedSpecialShot, 255);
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
                        Time.timeScale = 0;
                       
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Reverse Shot. ", () =>
                        {
                            AnalyticsEventSystem.instance.vidoePlace = "reverseShot";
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

    void watchVideoAds()
    {
        InventoryData.instance.reverses++;
        InventoryData.instance.setInventory();
        InGameIAPElements.instance.refreshIAPInventoryText();
        Time.timeScale = 0.9f;

    }

    /// <summary>
    /// Same flow as helicopterShotBtn, using the scoops count, the scoop shot, the scoop
    /// selected-shot element and the "scoopShot" tag.
    /// </summary>
    public void scoopShotBtn()
    {
        if (InventoryData.instance.scoops > 0)
        {
            if (TutorialManager.IsFTUEActive)
            {
                if (Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
                {
                    return;
                }
            }

            BatsmanInputProcessor.bip.isSpecialShotAvailable = true;
            BatsmanInputProcessor.bip.specialShot = ShotSelector.ss.scoopShot;
            InventoryData.instance.scoops--;
            BallInformationHolder.ballInfo.ballchar.isSpecialShot = true;
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();
            InGameIAPElements.instance.showBattingPanel = false;
            GameManager.gm.set_Transparency_Raycasttarget(InGameIAPElements.instance.scoop_SelectedSpecialShot, 255);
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
                        Time.timeScale = 0;
                        
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Scoop Shot. ", () =>
                        {
                            AnalyticsEventSystem.instance.vidoePlace = "scoopShot";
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
    /// Same flow as helicopterShotBtn for the stocked case and for the offline and video-offer
    /// cases, using upper_Cuts, the upper-cut shot and the "uppercutShot" tag.
    /// </summary>
    public void upperCutShotBtn()
    {
        if (InventoryData.instance.upper_Cuts > 0)
        {
            if (TutorialManager.IsFTUEActive)
            {
                if (Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
                {
                    return;
                }
            }

            BatsmanInputProcessor.bip.isSpecialShotAvailable = true;
            BatsmanInputProcessor.bip.specialShot = ShotSelector.ss.upperCutShot;
            InventoryData.instance.upper_Cuts--;
            BallInformationHolder.ballInfo.ballchar.isSpecialShot = true;        
            InventoryData.instance.setInventory();
            InGameIAPElements.instance.refreshIAPInventoryText();
            InGameIAPElements.instance.showBattingPanel = false;
            GameManager.gm.set_Transparency_Raycasttarget(InGameIAPElements.instance.upperCut_SelectedSpecialShot, 255);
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
                        Time.timeScale = 0;
                        
                        ModalPanel.Instance().Choice("Watch Video To Get 1 Uppercut Shot. ", () =>
                        {
                            AnalyticsEventSystem.instance.vidoePlace = "uppercutShot";
                            Adscalls.instance.ShowRewardedVideoAds();
                            ModalPanel.Instance().ClosePanel();

                        }, () =>
                        {
                            Time.timeScale = 0.9f;
                            ModalPanel.Instance().ClosePanel();
                        }, "YES", "NO");

                    }

                }
            }
            else
            {
                InternetConnectionPopUp();
            }

        }

    }

    /// <summary>
    /// Pauses the game and shows a one-button alert. Pressing OKAY sets the time scale back to 0.9
    /// and plays the button-press sound.
    /// </summary>
    void InternetConnectionPopUp()
    {
        Time.timeScale = 0;
        ModalPanel.Instance().Alert("You don't have internet connection.", () =>
        {
            Time.timeScale = 0.9f;
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        }, "OKAY");
    }

    /// <summary>
    /// Same pause-and-alert pattern as InternetConnectionPopUp, used when the device is online but
    /// no rewarded video is ready.
    /// </summary>
    void RewardVideoAdIsNotAvailable()
    {
        Time.timeScale = 0;
        ModalPanel.Instance().Alert("No Reward Videos Available to show.", () =>
        {
            Time.timeScale = 0.9f;
            SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
        }, "OKAY");
    }

}
