/*
 * Runs the review sequence from the batsman's end. StartCutScene takes the cutscene camera and
 * starts drsCoroutine on MEC Timing, which stops it if this GameObject is destroyed. The coroutine
 * snaps batsman and runner to their standard spots, shows the DRS panel wired to the Yes and No
 * listeners, and waits; if a review was accepted it switches to the umpire camera, shows the
 * technology panel and freezes time, and otherwise it ends the scene. The public button handlers
 * pass the call on to DRSBowlingCutscene whenever this scene is not visible, so the same buttons
 * serve both scenes.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DRSBatsmanCutscene : CutScene {

    public static DRSBatsmanCutscene instance;
    public GameObject cam;
    public bool isPanelUnable;
    public GameObject UltraEdgePanel;
    public bool isSniko;
    public bool isHotSpot;
    public CoroutineHandle drsCoroutinerefrence;
    public bool isCutsceneVisible;
    public bool Off;
    /// <summary>
    /// The second time mark given to startPlayBack; it is always half of the recorded clip time.
    /// </summary>
    float slowtime;
    float elapsedTime;

    void Awake() {
        instance = this;
    }

    void Start() {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene() {
        elapsedTime = 0;
        cutSceneEnded = false;
        CamManager.cm.activateCutSceneCam(cam);
        isCutsceneVisible = true;
        Timing.RunCoroutine(drsCoroutine().CancelWith(gameObject));
    }

    /// <summary>
    /// mSpeed is the per-second lerp factor that draws batsman and runner together, and inTime is
    /// how many seconds that lasts.
    /// </summary>
    float mSpeed = 0.15f;
    float inTime = 1.5f;

    public IEnumerator<float> drsCoroutine() {
        Player batsman = Match.mmd.currentInnings.battingTeam.currentBatsman;

        // The animator is stopped while the batsman is snapped to the crease spot at his own
        // height, facing along his current forward, and is then started again.
        batsman.animator.speed = 0;
        Vector3 pos1 = MyMath.setY(StdPositions.s.batsmanPos.position, batsman.transform.position.y);
        batsman.goToPositionInstantly(pos1, pos1 + batsman.transform.forward);
        batsman.animator.speed = 1;

        Vector3 pos2 = MyMath.setY(StdPositions.s.RunnerPos.position, Match.mmd.currentInnings.battingTeam.runner.transform.position.y);
        Match.mmd.currentInnings.battingTeam.runner.goToPositionInstantly(pos2, pos2);

        UmpireDecisionPops.instance.hideAllAnimations();
        BounceAt.bt.hidePointer();

        DrsPanel.Instance().ShowDRSPanel(Umpire.ump.drs.isUserReview(),
                        new UnityEngine.Events.UnityAction(onYesButtonClickListner), new UnityEngine.Events.UnityAction(onNoButtonClickListner));

        batsman.animator.SetTrigger(AnHash.isIdleDRS);
        Match.mmd.currentInnings.battingTeam.runner.animator.SetBool(AnHash.isLeftSide, false);
        Match.mmd.currentInnings.battingTeam.runner.animator.SetTrigger(AnHash.runnerDrs);

        // The player has about 5.7 s to answer. A Yes during this wait sets isDRSEnable, which is
        // read below, and a No ends the scene.
        yield return Timing.WaitForSeconds(5.714286f);
        DrsPanel.Instance().HideDRSPanel();


        if (Umpire.ump.isDRSEnable) {
            Umpire.ump.isLbwOrDrs = true;
            Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetTrigger(AnHash.isDRS);
            yield return Timing.WaitForSeconds(2.857143f);
            CamManager.cm.deactivateCutSceneCam(cam);
            Umpire.ump.activateUmpireCam();
            Umpire.ump.drsUmpireRefThirdUmpireAnimation();

            yield return Timing.WaitForSeconds(1.55f);
            instance.UltraEdgePanel.SetActive(true);
            isPanelUnable = true;
            // A time scale of 0 freezes play while the ultra-edge panel waits for the player to
            // pick a technology.
            Time.timeScale = 0f;
        }
        else {
            CamManager.cm.deactivateCutSceneCam(cam);
            isCutsceneVisible = false;
            cutSceneEnded = true;
        }
    }

    public void onYesButtonClickListner() {
        // With no user reviews left, Yes changes nothing, and the coroutine continues with
        // whatever value isDRSEnable already holds.
        if (Umpire.ump.drs.reviewsLeftUser > 0) {
            Umpire.ump.isDRSEnable = true;
            Umpire.ump.drs.takeReview();
            Time.timeScale = 0.9f;
        }
    }

    public void onNoButtonClickListner() {
        // No clears the review flag, records a skipped review and ends the scene straight away,
        // without waiting for the coroutine's timer.
        Umpire.ump.isDRSEnable = false;
        Umpire.ump.drs.skipReview();

        Umpire.ump.isDRSEnable = false;

        Timing.KillCoroutines(drsCoroutinerefrence);
        CamManager.cm.deactivateCutSceneCam(cam);
        isCutsceneVisible = false;
        cutSceneEnded = true;

        Time.timeScale = 0.9f;
    }

    /// <summary>
    /// Each player lerps toward the other by 0.15 × deltaTime of the gap, which is about 0.25% per
    /// frame at 60 fps. The runner's step reads the batsman's position after it has already moved
    /// this frame.
    /// </summary>
    void moveTowards() {
        Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position = Vector3.Lerp(Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position, Match.mmd.currentInnings.battingTeam.runner.transform.position, mSpeed * Time.deltaTime);
        Match.mmd.currentInnings.battingTeam.runner.transform.position = Vector3.Lerp(Match.mmd.currentInnings.battingTeam.runner.transform.position, Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position, mSpeed * Time.deltaTime);
    }

    public override void UpdateCutScene() {
        elapsedTime += Time.deltaTime;
        // The pair are drawn together only during the first 1.5 s after StartCutScene resets
        // elapsedTime.
        if (elapsedTime < inTime) {
            moveTowards();
        }
    }

    public override void EndCutScene() {
        isCutsceneVisible = false;
        DrsPanel.Instance().HideDRSPanel();
        hasShownCutScene = true;
    }

    public override void resetCutscene() {
        cutSceneEnded = true;
        hasShownCutScene = false;
    }

    /// <summary>
    /// The checks run in order: with no connection, time is frozen and an alert whose OK acts as No
    /// is shown; otherwise a rewarded video is shown, or else a rewarded interstitial, and if
    /// neither ad is ready the connection is checked again in alertForNoInternet.
    /// </summary>
    public void rewardedDRS() {
        Adscalls.instance.logSpotIndex("RV_DRSReview", Adscalls.VIDEO);

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            Time.timeScale = 0f;
            ModalPanel.Instance()
                .Alert("Unable to find internet connection.\nCheck your connection and retry",
                    () => { backButton(); }, "OK");
        }
        else if (Adscalls.instance.isVideoAdAvailable()) {
            AnalyticsEventSystem.instance.vidoePlace = "RV_DRSReview";
            AnalyticsEventSystem.instance.adLocation = "RV_DRSReview";
            AnalyticsEventSystem.instance.adType = "rewardedVideo";
            AdSystem.instance.showRewardedVideo();
            AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_DRSReview", "yes");
        }
        else if (Adscalls.instance.isInterstitialAdAvailable()) {
            Adscalls.instance.logSpotIndex("RV_DRSReview", Adscalls.INTERSTITIAL);
            AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_DRSReview", "no");

            AnalyticsEventSystem.instance.vidoePlace = "RV_DRSReview";
            AnalyticsEventSystem.instance.adLocation = "RV_DRSReview";
            AnalyticsEventSystem.instance.interstitialAdSpotLocation = "RV_DRSReview";
            AnalyticsEventSystem.instance.adType = "interstitial";
            AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", "RV_DRSReview", "yes");
            AdSystem.instance.showRewardedInterstitial();

        }
        else {
            AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_DRSReview", "no");
            AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", "RV_DRSReview", "no");
            StartCoroutine(alertForNoInternet("rewardedDRS"));
        }
    }

    /// <summary>
    /// After waiting one frame it checks the connection again; if a connection is there, the review
    /// is granted at once through callback_rewardedDRS without showing any ad.
    /// </summary>
    public IEnumerator alertForNoInternet(string calledFromFunction) {
        yield return 0;

        if (Application.internetReachability == NetworkReachability.NotReachable) {
            Time.timeScale = 0f;
            ModalPanel.Instance()
                .Alert("Unable to find internet connection.\nCheck your connection and retry",
                    () => { backButton(); }, "OK");
        }
        else
            callback_rewardedDRS();
    }

    public void backButton() {
        // onNoButtonClickListner then sets the time scale to 0.9, so that is the value left in
        // place when this returns.
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
        onNoButtonClickListner();
    }

    public void callback_rewardedDRS() {
        if (instance.isCutsceneVisible) {
            DrsPanel.Instance().HideDRSPanel();
            Time.timeScale = CustomBuildSettings.timeScale_Normal;
            // Raising the user's reviews from 0 to 1 lets the check in onYesButtonClickListner
            // pass, so the reward always results in a review.
            if (Umpire.ump.drs.reviewsLeftUser == 0) {
                Umpire.ump.drs.reviewsLeftUser = 1;
            }
            onYesButtonClickListner();
        }
        else {
            DRSBowlingCutscene.instance.callback_rewardedDRS();
        }

    }
    public void EnableUltraEdgeUI() {
        if (instance.isCutsceneVisible) {
            isPanelUnable = false;
            UltraEdgePanel.SetActive(false);
            CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
            // Half the clip time is taken off, so slowtime is the clip's midpoint; for example a
            // clipTime of 4 gives a slowTimeRatio of 2 and a slowtime of 2. Together with 0 it
            // forms the two time marks passed to startPlayBack.
            float slowTimeRatio = (RecordManager.Instance.clipTime * 50) / 100;
            slowtime = RecordManager.Instance.clipTime - slowTimeRatio;
            cutSceneEnded = true;
            isCutsceneVisible = false;
            isSniko = true;

            RecordManager.Instance.startPlayBack(.7f, new float[] { 0, slowtime }, new float[] { .5f, .23f });
        }
        else {
            DRSBowlingCutscene.instance.EnableUltraEdgeUI();
        }
    }

    /// <summary>
    /// This matches EnableUltraEdgeUI except that it sets isHotSpot instead of isSniko.
    /// </summary>
    public void EnableHotSpotUI() {

        if (instance.isCutsceneVisible) {
            isPanelUnable = false;
            UltraEdgePanel.SetActive(false);
            CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
            float slowTimeRatio = (RecordManager.Instance.clipTime * 50) / 100;
            slowtime = RecordManager.Instance.clipTime - slowTimeRatio;
            cutSceneEnded = true;
            isCutsceneVisible = false;
            isHotSpot = true;
            RecordManager.Instance.startPlayBack(.7f, new float[] { 0, slowtime }, new float[] { .5f, .23f });
        }
        else {
            DRSBowlingCutscene.instance.EnableHotSpotUI();
        }
    }
}
