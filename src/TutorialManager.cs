/*
 * Runs the first-time-user tutorial inside a match by showing and hiding instruction panels and
 * CanvasGroups for batting and bowling steps. Many show methods pause the game by setting
 * Time.timeScale to 0, and the matching hide method sets it back to
 * CustomBuildSettings.timeScale_Normal. isFTUEActive is read from Prefences.p.IsFTUE in Awake and
 * gates most steps. In over 1 it picks the swipe direction each delivery teaches, checks the
 * player's swipe against it, and ends with a toast once the current over holds three balls.
 * One-off analytics events go through AnalyticsEventSystem, each guarded by a PlayerPrefs flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Linq;
using System;

public class TutorialManager : MonoBehaviour
{

    public CanvasGroup FTUEIntro;
    public GameObject radarChangeInstructionGO;
    public static TutorialManager instance;
    public bool isFTUEActive;
    public bool isBowlingTutActive;
    public bool isBattingTutActive;
    public bool isStartedFromSettings;
   
    public GameObject TutorialScreensGO;
    public bool skipPaneBool;

    /// <summary>
    /// Written by the show methods just before they pause. The hide methods shown set the
    /// normal-scale constant rather than reading this value.
    /// </summary>
    public float savedTimeScale;
    public GameObject strafeInstructions1;
    public GameObject strafeInstructions2;
    public CanvasGroup swipeToPlay;
    public CanvasGroup swipeRightToPlay;
    /// <summary>
    /// Direction vectors passed to Swipe.swipeGesture.IsInDirection for the first and second
    /// delivery of over 1.
    /// </summary>
    private readonly Vector3 LEFT_SWIPE_TUTORIAL = new Vector3(-49f, -52.3f, 0);
    private readonly Vector3 RIGHT_SWIPE_TUTORIAL = new Vector3(79.8f, -24.4f, 0);

  

    /// <summary>
    /// Set for each delivery in ballTravellingOnPitch. It selects which swipe prompt and which
    /// analytics coroutine showSwipeToPlayShot uses.
    /// </summary>
    bool isLeftSwipeTutorial;
    int balls;
    int remOvers;
    int ballsToComplete;
    int noOfSix;
    int noOfFour;
    int noOfThree;
    int noOfTwo;
    int noOfOne;

    /// <summary>
    /// Reads the flag through the static instance, so Awake must have run first.
    /// </summary>
    public static bool IsFTUEActive
    {
        get
        {
            return instance.isFTUEActive;
        }
    }

    public GameObject battingRadarHUDInstructionGO1;
    public GameObject battingRadarHUDInstructionGO2;
    public GameObject pitchUIInstructionsGO;
    public GameObject specialShotGO;
    public GameObject showSwipeForSpecialShot;
    public GameObject takeRunPanel;
    public CanvasGroup play3Balls;
    public GameObject bouncePositionSelectionInfo;
    public UnityAction onHiddenBouncePositionSelection;
    public GameObject spinSwingSelectionInfo;
    public CanvasGroup speedSelectionInfo;
    public GameObject radarInfoGO;
    public GameObject radarDetails;
    public CanvasGroup sideSelection;

    public GameObject showSpecialBallGO;
    public CanvasGroup goodLuck;
    public GameObject wrongSwipeMSGGO;
    public GameObject tutorialCompletedToast;

    /// <summary>
    /// True once the prompt for the current delivery has been handled. ballTravellingOnPitch resets
    /// it when the ball passes z = 5.
    /// </summary>
    public bool isDisplayed;

    #region Unity Callbacks

    /// <summary>
    /// If the player is not in first-time mode, the whole tutorial screen object is switched off at
    /// once.
    /// </summary>
    void Awake()
    {
        instance = this;

        isFTUEActive = Prefences.p.IsFTUE;

        if (!isFTUEActive)
        {
            TutorialScreensGO.SetActive(false);
        }

    }

    /// <summary>
    /// The canvas groups are hidden by alpha only; their objects stay active.
    /// </summary>
    void Start()
    {
        BowlingUser.bUI.bowlingControlsAnimator.enabled = false;
        FTUEIntro.alpha = 0;
        swipeToPlay.alpha = 0;
        swipeRightToPlay.alpha = 0;
        sideSelection.alpha = 0;
        speedSelectionInfo.alpha = 0;
        play3Balls.alpha = 0;
        goodLuck.alpha = 0;

        

    }
    #endregion

    /// <summary>
    /// Offers the tutorial only when the config chooses direct tutorial, with force and optional
    /// both off, and the player is still flagged first-time. timeScale is set to 0 after the panel
    /// opens, so the game stays paused until a button is pressed. NO clears IsFTUE and leaves
    /// through mainMenuBtn.
    /// </summary>
    public void showPopUp() 
    {
        if (!MlAppConfig.config.forceTutorial && !MlAppConfig.config.optionalTutorial && MlAppConfig.config.directTutorial && Prefences.p.IsFTUE)
        {
            skipPaneBool = true;

            ModalPanel.Instance().Choice("Would you like to play tutorial?", delegate
            {
                Time.timeScale = CustomBuildSettings.timeScale_Normal;
                ModalPanel.Instance().ClosePanel();
                skipPaneBool = false;
                eventTutorialPopUp("Player_Selected_Tutorial");
            }, delegate
            {
                Prefences.p.IsFTUE = false;
                PauseMenu.pm.mainMenuBtn(false);

                skipPaneBool = false;

                eventTutorialPopUp("Player_Rejected_Tutorial");
            }, "YES", "NO");
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Reports the choice only once: the pref defaults to 1 and is set to 0 after the first send,
    /// so later answers are not reported unless PlayerPrefs are cleared.
    /// </summary>
    void eventTutorialPopUp(string action)
    {
        if (PlayerPrefs.GetInt("eventTutorialPopUp", 1) == 1)
        {
            AnalyticsEventSystem.instance.TD_Tutorial(action);
            PlayerPrefs.SetInt("eventTutorialPopUp", 0);
        }
    }

    /// <summary>
    /// Same effect as answering NO in showPopUp, but with no analytics event.
    /// </summary>
    public void skipBtn()
    {
        Prefences.p.IsFTUE = false;
        PauseMenu.pm.mainMenuBtn(false);
    }

    public void showRadarZoomInfo()
    {
    }
    public void hideRadarZoomInfo()
    {
    }

    /// <summary>
    /// If the current over already holds three balls, the completion toast is shown instead of the
    /// hint.
    /// </summary>
    public void showBatsmanStrafeInfo1()
    {
        if (isFTUEActive)
        {
            if (checkIfTutorialCanBeTurnedOffFromBatting())
            {
                return;
            }
            strafeInstructions1.SetActive(true);
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
    }

    public void hideBatsmanStrafeInfo1()
    {
        if (isFTUEActive)
        {
            strafeInstructions1.SetActive(false);
            Time.timeScale = CustomBuildSettings.timeScale_Normal;
        }
    }

    /// <summary>
    /// The first hint is hidden before the second is shown, so the unpause in
    /// hideBatsmanStrafeInfo1 is at once overridden by the pause in showBatsmanStrafeInfo2.
    /// </summary>
    public void tappedBatsmanStrafeInfo1()
    {
        hideBatsmanStrafeInfo1();
        showBatsmanStrafeInfo2();
    }

    public void showBatsmanStrafeInfo2()
    {
        if (isFTUEActive)
        {
            strafeInstructions2.SetActive(true);
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
    }

    public void hideBatsmanStrafeInfo2()
    {
        if (isFTUEActive)
        {
            strafeInstructions2.SetActive(false);
            Time.timeScale = CustomBuildSettings.timeScale_Normal;
        }
    }

    /// <summary>
    /// balls is deliveries left in the over: with 2 countable deliveries, 6 - 2 = 4. remOvers is
    /// the configured overs minus the count of entries in overManager.overs.
    /// </summary>
    void calculateForEvents()
    {
        OverManagement overManager = Match.mmd.currentInnings.overManager;
        balls = 6 - overManager.currentOver.getCountableDeliveries();
        remOvers = Match.mmd.noOfOvers - overManager.overs.Count;
        ballsToComplete = overManager.TotalBallsBowled;
        noOfSix = overManager.Sixes;
        noOfFour = overManager.Fours;
        noOfThree = overManager.Triples;
        noOfTwo = overManager.Doubles;
        noOfOne = overManager.Singles;
    }

    /// <summary>
    /// isLeftSwipeTutorial must be set by the caller first. The analytics coroutine waits one frame
    /// before it sends.
    /// </summary>
    public void showSwipeToPlayShot()
    {
        if (isFTUEActive)
        {
            calculateForEvents();

            if (checkIfTutorialCanBeTurnedOffFromBatting())
            {
                return;
            }

            if (isLeftSwipeTutorial)
            {
                swipeToPlay.alpha = 1;
                StartCoroutine(sendTDCallLeft());
            }
            else
            {
                swipeRightToPlay.alpha = 1;
                StartCoroutine(sendTDCallRight());
            }
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }

    }

    /// <summary>
    /// Sends First_Left_Hit once, guarded by its PlayerPrefs flag. sendTDCallRight does the same
    /// for First_Right_Hit.
    /// </summary>
    public IEnumerator sendTDCallLeft()
    {
        yield return null;

        if (PlayerPrefs.GetInt("FirstLaunchCheckFor_First_swipe_shownLeft", 1) == 1)
        {
            AnalyticsEventSystem.instance.TD_Tutorial("First_Left_Hit");
            PlayerPrefs.SetInt("FirstLaunchCheckFor_First_swipe_shownLeft", 0);
        }
    }

    public IEnumerator sendTDCallRight()
    {
        yield return null;

        if (PlayerPrefs.GetInt("FirstLaunchCheckFor_First_swipe_shownRight", 1) == 1)
        {
            AnalyticsEventSystem.instance.TD_Tutorial("First_Right_Hit");
            PlayerPrefs.SetInt("FirstLaunchCheckFor_First_swipe_shownRight", 0);
        }
    }

    /// <summary>
    /// Also closes the wrong-swipe message so it does not carry over to the next delivery.
    /// </summary>
    public void hideSwipeToPlayShot()
    {
        if (isFTUEActive)
        {
            if (isLeftSwipeTutorial)
            {
                swipeToPlay.alpha = 0;
            }
            else
            {
                swipeRightToPlay.alpha = 0;
            }

            if (wrongSwipeMSGGO.activeSelf)
            {
                wrongSwipeMSGGO.SetActive(false);
            }

            Time.timeScale = CustomBuildSettings.timeScale_Normal;
        }
    }

    /// <summary>
    /// Starts the FieldView breathing animator; hideBattingRadarHUDInstructions1 stops it and
    /// resets its scale.
    /// </summary>
    public void showBattingRadarHUDInstructions1()
    {
        if (isFTUEActive)
        {
            battingRadarHUDInstructionGO1.SetActive(true);
            FieldView.instance.FTUEBreathAnimator.enabled = true;
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Not gated by isFTUEActive, so strafeButtonPressed can always clear it. The scale is reset
    /// because disabling an Animator leaves the last animated values on the transform.
    /// </summary>
    public void hideBattingRadarHUDInstructions1()
    {
        battingRadarHUDInstructionGO1.SetActive(false);
        FieldView.instance.FTUEBreathAnimator.enabled = false;
        FieldView.instance.FTUEBreathAnimator.transform.localScale = new Vector3(1, 1, 1);
    }

    public void tappedBattingRadarHUDInstructions1()
    {
        hideBattingRadarHUDInstructions1();
        showBattingRadarHUDInstructions2();
    }

    /// <summary>
    /// Makes the bowling controls fully visible (alpha 1) and animated for this step.
    /// </summary>
    public void showBattingRadarHUDInstructions2()
    {
        if (isFTUEActive)
        {
            battingRadarHUDInstructionGO2.SetActive(true);
            BowlingUser.bUI.bowlingControlsAnimator.enabled = true;
            BowlingUser.bUI.bowlingControlsHideByAlpha.cg.alpha = 1;
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
    }

    public void hideBattingRadarHUDInstructions2()
    {
        battingRadarHUDInstructionGO2.SetActive(false);
        BowlingUser.bUI.bowlingControlsAnimator.enabled = false;
        BowlingUser.bUI.bowlingControlsGO.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Not gated by isFTUEActive, so it pauses whenever it is called.
    /// </summary>
    public void showPitchUIInstructions()
    {
        pitchUIInstructionsGO.SetActive(true);
        PitchInfoTutorial.instance.OnShow();
        StartCoroutine(eventForPitchUIInstruction());
   
        savedTimeScale = Time.timeScale;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Waits a frame and refreshes the over stats, then sends two events once, guarded by a single
    /// flag.
    /// </summary>
    IEnumerator eventForPitchUIInstruction()
    {
        yield return null;
        calculateForEvents();
        if (PlayerPrefs.GetInt("FirstLaunchCheckFor_First_Pitchmarker_shown", 1) == 1)
        {
            AnalyticsEventSystem.instance.TD_Tutorial("First_Perfect_Hit");
            AnalyticsEventSystem.instance.TD_Tutorial("First_Pitchmarker");
            PlayerPrefs.SetInt("FirstLaunchCheckFor_First_Pitchmarker_shown", 0);
        }
    }

    /// <summary>
    /// OnHide runs only if the panel was visible, so repeated calls from ballTravellingOnPitch do
    /// not repeat it. The time scale is restored on every call.
    /// </summary>
    public void hidePitchUIInstructions()
    {
        if (pitchUIInstructionsGO.activeSelf)
        {
            PitchInfoTutorial.instance.OnHide();
        }
        pitchUIInstructionsGO.SetActive(false);
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
    }

    /// <summary>
    /// Raises reverses from 0 to 1; a count above 0 is left as it is.
    /// </summary>
    public void showSpecialShot()
    {
        specialShotGO.SetActive(true);
        if(InventoryData.instance.reverses == 0)
        {
            InventoryData.instance.reverses++;
        }
        BattingPanel.instance.FTUEspecialShot.enabled = true;
        BattingPanel.instance.FTUEspecialShot.transform.localScale = new Vector3(1, 1, 1);
        savedTimeScale = Time.timeScale;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Acts only on the third delivery of over 1 (two balls recorded) while the AI is bowling;
    /// otherwise the special-shot panel stays open. The swap to the swipe message keeps the pause
    /// until hideSwipeMsgForSpecialShot runs.
    /// </summary>
    public void hideSpecialShot()
    {
        if (Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 2 && Match.mmd.currentInnings.isAIBowling)
        {
            specialShotGO.SetActive(false);
            BattingPanel.instance.FTUEspecialShot.enabled = false;
            BattingPanel.instance.FTUEspecialShot.transform.localScale = new Vector3(1, 1, 1);
            ShowSwipeMsgForSpecialShot();
        }
    }

    void ShowSwipeMsgForSpecialShot()
    {
        specialShotGO.SetActive(false);
        showSwipeForSpecialShot.SetActive(true);
        BattingPanel.instance.FTUEspecialShot.enabled = false;
        BattingPanel.instance.FTUEspecialShot.transform.localScale = new Vector3(1, 1, 1);
    }

    public void hideSwipeMsgForSpecialShot()
    {
        if (isFTUEActive)
        {
            showSwipeForSpecialShot.SetActive(false);
            Time.timeScale = CustomBuildSettings.timeScale_Normal;
        }
    }
   

    /// <summary>
    /// interactable and blocksRaycasts are switched together with alpha, so the group takes taps
    /// only while it is shown.
    /// </summary>
    public void showPlay3Balls()
    {
        if (isFTUEActive)
        {
            play3Balls.alpha = 1;
            play3Balls.interactable = true;
            play3Balls.blocksRaycasts = true;
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
    }

   
    public void hidePlay3Balls()
    {
        play3Balls.alpha = 0;
        play3Balls.interactable = false;
        play3Balls.blocksRaycasts = false;
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
    }


    /// <summary>
    /// Stores the callback that dragEndedBouncePosition invokes. Nothing is stored when FTUE is off
    /// or the tutorial ends at this step.
    /// </summary>
    public void showBouncePositionSelectionInfo(UnityAction onHidden)
    {
        if (isFTUEActive)
        {
            if(checkIfTutorialCanBeTurnedOffFromBowling())
            {
                return;
            }

            bouncePositionSelectionInfo.SetActive(true);
            onHiddenBouncePositionSelection = onHidden;
        }
    }

    public void dragBeginBouncePosition()
    {
      
    }

    /// <summary>
    /// Relies on showBouncePositionSelectionInfo having stored a callback before the drag ends.
    /// </summary>
    public void dragEndedBouncePosition()
    {
        hideBouncePositionSelectionInfo();
        onHiddenBouncePositionSelection();
    }

    public void hideBouncePositionSelectionInfo()
    {
        if (isFTUEActive)
        {
            bouncePositionSelectionInfo.SetActive(false);
        }
    }

    public void updateBouncePosition()
    {
    }


    /// <summary>
    /// Shows the swing hint unless the tutorial ends here, and sends BowlTut_TaptoSetSwing once.
    /// This step does not pause the game.
    /// </summary>
    public void showSpinSwingSelectionInfo()
    {
        if (isFTUEActive)
        {
            calculateForEvents();

            if (checkIfTutorialCanBeTurnedOffFromBowling())
            {
                return;
            }

            spinSwingSelectionInfo.SetActive(true);
            BowlingUser.bUI.bowlingControlsAnimator.enabled = true;

            if (PlayerPrefs.GetInt("FirstLaunchCheckFor_First_spinSwingSelectionInfo", 1) == 1)
            {
                AnalyticsEventSystem.instance.TD_Tutorial("BowlTut_TaptoSetSwing");
                PlayerPrefs.SetInt("FirstLaunchCheckFor_First_spinSwingSelectionInfo", 0);
            }

        }
    }

    public void hideSpinSwingSelectionInfo()
    {
        if (isFTUEActive)
        {
            spinSwingSelectionInfo.SetActive(false);
            BowlingUser.bUI.bowlingControlsAnimator.enabled = false;
            BowlingUser.bUI.bowlingControlsGO.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Does not pause, but hideSpeedSelectionInfo still sets the normal time scale.
    /// </summary>
    public void showSpeedSelectionInfo()
    {
        if (isFTUEActive)
        {
            calculateForEvents();

            if (checkIfTutorialCanBeTurnedOffFromBowling())
            {
                return;
            }

            speedSelectionInfo.alpha = 1;
            BowlingUser.bUI.bowlingControlsAnimator.enabled = true;

            if (PlayerPrefs.GetInt("FirstLaunchCheckFor_First_showSpeedSelectionInfo", 1) == 1)
            {
                AnalyticsEventSystem.instance.TD_Tutorial("BowlTut_TaptoSetSpeed");
                PlayerPrefs.SetInt("FirstLaunchCheckFor_First_showSpeedSelectionInfo", 0);
            }
        }
    }

    public void hideSpeedSelectionInfo()
    {
        if (isFTUEActive)
        {
            speedSelectionInfo.alpha = 0;
            Time.timeScale = CustomBuildSettings.timeScale_Normal;
            BowlingUser.bUI.bowlingControlsAnimator.enabled = false;
            BowlingUser.bUI.bowlingControlsGO.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Unlike the other bowling steps, this one has no completion check.
    /// </summary>
    public void showSideSelection()
    {
        if (isFTUEActive)
        {
            sideSelection.alpha = 1;
            calculateForEvents();
            BowlingUser.bUI.leftSideSelector.GetComponent<Animator>().enabled = true;
            BowlingUser.bUI.rightSideSelector.GetComponent<Animator>().enabled = true;

            if (PlayerPrefs.GetInt("FirstLaunchCheckFor_First_SideSelectionInfo", 1) == 1)
            {
                AnalyticsEventSystem.instance.TD_Tutorial("BowlTut_TaptoSelectBowlPosition");
                PlayerPrefs.SetInt("FirstLaunchCheckFor_First_SideSelectionInfo", 0);
            }
        }

    }

    public void hideSideSelection()
    {
        if (isFTUEActive)
        {
            sideSelection.alpha = 0;
            BowlingUser.bUI.leftSideSelector.GetComponent<Animator>().enabled = false;
            BowlingUser.bUI.leftSideSelector.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            BowlingUser.bUI.rightSideSelector.GetComponent<Animator>().enabled = false;
            BowlingUser.bUI.rightSideSelector.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
    }


    /// <summary>
    /// Each animator in FTUEspecialBall is started at scale 1; hideSpecialBall stops them and
    /// resets the scale.
    /// </summary>
    public void showSpecialBall()
    {
        if (isFTUEActive)
        {
            showSpecialBallGO.SetActive(true);

            foreach (Animator specialBall in SpecialBallPanel.instance.FTUEspecialBall)
            {
                specialBall.enabled = true;
                specialBall.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    public void hideSpecialBall()
    {
        if (isFTUEActive)
        {
            showSpecialBallGO.SetActive(false);
            foreach (Animator specialBall in SpecialBallPanel.instance.FTUEspecialBall)
            {
                specialBall.enabled = false;
                specialBall.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    public void showGoodluckScreen()
    {
        if (isFTUEActive)
        {
            goodLuck.alpha = 1;
            goodLuck.interactable = true;
            goodLuck.blocksRaycasts = true;
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }
    }

    public void hideGoodluckScreen()
    {
        if (isFTUEActive)
        {
            goodLuck.alpha = 0;
            goodLuck.interactable = false;
            goodLuck.blocksRaycasts = false;
            Time.timeScale = CustomBuildSettings.timeScale_Normal;
        }
    }

    /// <summary>
    /// Accepts any swipe when the tutorial is off or outside the first two deliveries of over 1.
    /// With 0 balls recorded the swipe must match LEFT_SWIPE_TUTORIAL, and with 1 it must match
    /// RIGHT_SWIPE_TUTORIAL, with 0.85 passed as the threshold. The wrong-swipe message is shown
    /// exactly when the check fails.
    /// </summary>
    public bool checkForCorrectSwipe(Over currentOver)
    {
        if (!IsFTUEActive)
        {
            return true;
        }

        if (currentOver.overNo == 1 && currentOver.balls.Count == 0)
        {

            if (Swipe.swipeGesture.IsInDirection(LEFT_SWIPE_TUTORIAL, 0.85f))
            {
                wrongSwipeMSGGO.SetActive(false);
            }
            else
            {
                wrongSwipeMSGGO.SetActive(true);
            }

            return Swipe.swipeGesture.IsInDirection(LEFT_SWIPE_TUTORIAL, 0.85f);
        }
        else if (currentOver.overNo == 1 && currentOver.balls.Count == 1)
        {
            if (Swipe.swipeGesture.IsInDirection(RIGHT_SWIPE_TUTORIAL, 0.85f))
            {
                wrongSwipeMSGGO.SetActive(false);
            }
            else
            {
                wrongSwipeMSGGO.SetActive(true);
            }

            return Swipe.swipeGesture.IsInDirection(RIGHT_SWIPE_TUTORIAL, 0.85f);
        }

        return true;
    }

    /// <summary>
    /// Pauses without recording savedTimeScale; hideTutorialCompletedToast restores the normal
    /// speed.
    /// </summary>
    public void showTutorialCompletedToast()
    {
        tutorialCompletedToast.SetActive(true);
        Time.timeScale = 0;       
    }

    public void hideTutorialCompletedToast()
    {
        tutorialCompletedToast.SetActive(false);
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
    }

    /// <summary>
    /// With 3 balls in the current over, 3 + 1 = 4 &gt;= 4, so the toast opens and callers return
    /// before showing their step. The batting variant below uses the same test.
    /// </summary>
    public bool checkIfTutorialCanBeTurnedOffFromBowling()
    {
        if ((Match.mmd.currentInnings.overManager.currentOver.balls.Count + 1 )>= 4)
        {
            showTutorialCompletedToast();
            return true;
        }
        return false;
    }

    public bool checkIfTutorialCanBeTurnedOffFromBatting()
    {
        if ((Match.mmd.currentInnings.overManager.currentOver.balls.Count + 1)  >= 4)
        {
            showTutorialCompletedToast();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ties the prompts to the ball's z position. Swiping stays disabled until over 1's first two
    /// deliveries have shown their prompt. The first call with z between 1.8 and 5 handles the
    /// delivery once: ball 0 teaches left, ball 1 teaches right, and ball 2 only schedules swipe
    /// re-enabling. Later calls in that window hide the prompts once a correct or accepted swipe
    /// appears. Above z = 5, isDisplayed is reset for the next delivery.
    /// </summary>
    public void ballTravellingOnPitch()
    {
        if (isFTUEActive)
        {
            Over currentOver = Match.mmd.currentInnings.overManager.currentOver;

            if (!isDisplayed && currentOver.overNo == 1 && currentOver.balls.Count < 2)
            {
                Swipe.SetActive(false);
            }
            else
            {
                Swipe.SetActive(true);
            }

            if (BallInformationHolder.ballInfo.transform.position.z > 1.8f && BallInformationHolder.ballInfo.transform.position.z < 5)
            {
                if (!isDisplayed)
                {
                    isDisplayed = true;
                    if (currentOver.overNo == 1)
                    {
                        if (currentOver.balls.Count == 0)
                        {
                            isLeftSwipeTutorial = true;
                            StartCoroutine(swipeDelayedEnable(4));
                            showSwipeToPlayShot();
                        }
                        else if (currentOver.balls.Count == 1)
                        {
                            isLeftSwipeTutorial = false;
                            StartCoroutine(swipeDelayedEnable(4));
                            showSwipeToPlayShot();
                        }
                        else if (currentOver.balls.Count == 2)
                        {
                            StartCoroutine(swipeDelayedEnable(4));
                        }    
                    }
                }
                else if ((Swipe.isSwipeAvailable && checkForCorrectSwipe(currentOver)) || BallInformationHolder.ballInfo.ballchar.userSwipeAccepted)
                {
                    // On ball 2 of over 1 with AI bowling, the prompts are left open here.
                    if (Match.mmd.currentInnings.isAIBowling)
                    {
                        if (currentOver.overNo == 1 && currentOver.balls.Count == 2)
                        {
                            return;
                        }
                    }

                    hideSwipeToPlayShot();
                    hidePitchUIInstructions();
                }
            }

            if (BallInformationHolder.ballInfo.transform.position.z > 5)
            {
                isDisplayed = false;
            }
        }
    }

    /// <summary>
    /// The first call, tracked by the GameManager flag, only sets the flag and waits a frame,
    /// leaving swiping as it was. Later calls wait four frames and then enable swiping.
    /// </summary>
    public IEnumerator swipeDelayedEnable(int value)
    {
        if (!GameManager.gm.runOnlyOnce_swipeDelayedEnable)
        {
            GameManager.gm.runOnlyOnce_swipeDelayedEnable = true;
            yield return null;
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                yield return null;
            }
            Swipe.SetActive(true);
        }
    }

    /// <summary>
    /// Closes every batting hint. hidePlay3Balls always restores the normal time scale, even if
    /// nothing was paused.
    /// </summary>
    public void strafeButtonPressed()
    {
        hideBatsmanStrafeInfo2();
        hideBatsmanStrafeInfo1();
        hideBattingRadarHUDInstructions1();
        hideBattingRadarHUDInstructions2();
        hidePlay3Balls();
    }

    /// <summary>
    /// Clears the flag on this manager only, leaving Prefences.p.IsFTUE unchanged. It closes some
    /// of the overlays and unpauses the game.
    /// </summary>
    public void tutorialOffButton()
    {
        strafeInstructions1.SetActive(false);
        swipeToPlay.alpha = 0;
        swipeRightToPlay.alpha = 0;
        bouncePositionSelectionInfo.SetActive(false);
        spinSwingSelectionInfo.SetActive(false);
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
        isFTUEActive = false;
    }

    

}
