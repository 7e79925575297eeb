/*
 * Plays the bowling side's review cutscene and passes a taken review on to the replay tools.
 * StartCutScene switches to the cutscene camera, places captain, keeper and bowler facing each
 * other, and starts drsCoroutine, while UpdateCutScene walks them during the first 1.45 to 1.6
 * seconds. drsCoroutine shows the review panel, whose yes and no handlers set
 * Umpire.ump.isDRSEnable. After the wait it either hands over to the umpire camera and freezes
 * time behind UltraEdgePanel, or closes the cutscene. EnableUltraEdgeUI and EnableHotSpotUI close
 * that panel and start recorded playback, and rewardedDRS lets the user earn a review through an
 * ad.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.Events;

public class DRSBowlingCutscene : CutScene
{
	/// <summary>
	/// Set in Awake; drsCoroutine opens UltraEdgePanel through it.
	/// </summary>
	public static DRSBowlingCutscene instance;
	public GameObject cam;
	/// <summary>
	/// True only while UltraEdgePanel is shown with time frozen; both panel handlers clear it.
	/// </summary>
	public bool isPanelUnable;
	public GameObject UltraEdgePanel;
	public bool isSniko;
	public bool isHotSpot;
	public CoroutineHandle drsCoroutinerefrence;
	public bool isCutsceneVisible = false;
	public bool Off = false;

	private void Awake()
	{
		instance = this;
	}
	private void Start()
	{
		cutSceneEnded = false;
        canFinishCutScene = false;
	}

	public override void StartCutScene()
	{
		// Restarts the clock UpdateCutScene measures, so each showing walks the players for the
		// full time again.
		elapsedTime = 0;
		cutSceneEnded = false;
        CamManager.cm.activateCutSceneCam(cam);
        isCutsceneVisible = true;

		setPositionInStarting();
		// CancelWith ties both coroutines to this GameObject, so they stop when it goes away.
		Timing.RunCoroutine(drsCoroutine().CancelWith(this.gameObject));
		Timing.RunCoroutine(drsFielderMove().CancelWith(this.gameObject));
	}
	public IEnumerator<float> drsFielderMove()
    {
		// Only waits about 1.43 seconds (1 / 0.7) and does nothing else.
		yield return Timing.WaitForSeconds(1f / 0.7f);
    }
	/// <summary>
	/// Seconds during which UpdateCutScene draws captain and bowler together; the keeper uses a
	/// fixed 1.6.
	/// </summary>
	float inTime = 1.45f;
	/// <summary>
	/// Fraction per second of the remaining gap used by the position lerps.
	/// </summary>
	float mSpeed = 0.16f;
	public IEnumerator<float> drsCoroutine()
    {
		UmpireDecisionPops.instance.hideAllAnimations();
		BounceAt.bt.hidePointer();
		// The yes and no handlers run from the panel while this coroutine waits, and the
		// isDRSEnable check below sees what they set.
		DrsPanel.Instance().ShowDRSPanel(Umpire.ump.drs.isUserReview(), new UnityAction(onYesButtonClickListner), new UnityAction(onNoButtonClickListner));
		Match.mmd.currentInnings.bowlingTeam.wicketKeeper.animator.SetTrigger(AnHash.isDRS);
		Match.mmd.currentInnings.bowlingTeam.currentBowler.animator.SetTrigger(AnHash.isDRS);
		Match.mmd.currentInnings.bowlingTeam.captain.animator.SetTrigger(AnHash.isIdleDRS);
		// 4 / 0.7 is about 5.71 seconds for the user to answer.
		yield return Timing.WaitForSeconds(4f / 0.7f);
		DrsPanel.Instance().HideDRSPanel();
		// If no answer came, isDRSEnable keeps whatever value it already had.
		if (Umpire.ump.isDRSEnable)
        {
			Umpire.ump.isLbwOrDrs = true;
			Match.mmd.currentInnings.bowlingTeam.captain.animator.SetTrigger(AnHash.isDRS);
			yield return Timing.WaitForSeconds(2.4f / 0.7f);
			CamManager.cm.deactivateCutSceneCam(cam);
			Umpire.ump.activateUmpireCam();
			Umpire.ump.drsUmpireRefThirdUmpireAnimation();
			yield return Timing.WaitForSeconds(1.55f);
			instance.UltraEdgePanel.SetActive(true);
			isPanelUnable = true;
			// Scaled time stays frozen while the user picks a replay tool; EnableUltraEdgeUI or
			// EnableHotSpotUI then closes the panel.
			Time.timeScale = 0;
        }
        else
        {
			CamManager.cm.deactivateCutSceneCam(cam);
			isCutsceneVisible = false;
			cutSceneEnded = true;
		}
	}
	void moveTowards()
	{
		// Captain and bowler step toward each other, the bowler toward the captain's already moved
		// position. At 60 fps each step covers 0.16 / 60, about 0.27 percent, of the gap.
		Match.mmd.currentInnings.bowlingTeam.captain.transform.position = Vector3.Lerp(Match.mmd.currentInnings.bowlingTeam.captain.transform.position, Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.position, mSpeed * Time.deltaTime);
		Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.position = Vector3.Lerp(Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.position, Match.mmd.currentInnings.bowlingTeam.captain.transform.position, mSpeed * Time.deltaTime);
    }
	void WicketKeeperMove()
	{
		// The keeper moves 1.2 times as fast as the pair, toward the wicketKeeperRot marker.
		Match.mmd.currentInnings.bowlingTeam.wicketKeeper.transform.position = Vector3.Lerp(Match.mmd.currentInnings.bowlingTeam.wicketKeeper.transform.position, StdPositions.s.wicketKeeperRot.position, mSpeed * Time.deltaTime * 1.2f);
    }
	void setPositionInStarting()
	{
		// X and Z come from the standard markers; captain and keeper take their height from the
		// batting side's matching player, while the bowler keeps his own.
		Match.mmd.currentInnings.bowlingTeam.captain.transform.position = new Vector3(StdPositions.s.captainPos.position.x, Match.mmd.currentInnings.battingTeam.captain.transform.position.y, StdPositions.s.captainPos.position.z);
		Match.mmd.currentInnings.bowlingTeam.wicketKeeper.transform.position = new Vector3(StdPositions.s.wicketkeeperPos.position.x, Match.mmd.currentInnings.battingTeam.wicketKeeper.transform.position.y, StdPositions.s.wicketkeeperPos.position.z);
        Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.position = new Vector3(StdPositions.s.bowlerPos.position.x, Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.position.y, StdPositions.s.bowlerPos.position.z);
		// Turning after moving makes captain and bowler face each other's new positions.
		Match.mmd.currentInnings.bowlingTeam.captain.transform.LookAt(Match.mmd.currentInnings.bowlingTeam.currentBowler.transform);
		Match.mmd.currentInnings.bowlingTeam.wicketKeeper.transform.LookAt(StdPositions.s.wicketKeeperRot.transform);
		Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.LookAt(Match.mmd.currentInnings.bowlingTeam.captain.transform);
    }

	public void onYesButtonClickListner()
	{
		// With no reviews left the yes press does nothing, and the panel stays until drsCoroutine
		// hides it.
		if (Umpire.ump.drs.reviewsLeftUser > 0)
		{
			Umpire.ump.isDRSEnable = true;
			Umpire.ump.drs.takeReview();
			Time.timeScale = 0.9f;
		}
	}

	public void onNoButtonClickListner()
	{
		// Declining ends the cutscene at once instead of waiting for drsCoroutine.
		Umpire.ump.isDRSEnable = false;
		Umpire.ump.drs.skipReview();
		Timing.KillCoroutines(drsCoroutinerefrence);
		CamManager.cm.deactivateCutSceneCam(cam);
		isCutsceneVisible = false;
		cutSceneEnded = true;
		Time.timeScale = 0.9f;
    }

 

    public override void UpdateCutScene()
    {
        elapsedTime += Time.deltaTime;
        // Example: at elapsedTime 1.5 captain and bowler have stopped, but the keeper keeps moving
        // until 1.6.
        if(elapsedTime < inTime)
        {
            moveTowards();
        }
        if (elapsedTime < 1.6f)
        {
            WicketKeeperMove();
        }
    }
    public override void EndCutScene()
    {
        isCutsceneVisible = false;
        DrsPanel.Instance().HideDRSPanel();
        // Marks the cutscene as shown; resetCutscene clears this for the next review.
        hasShownCutScene = true;
    }

    public override void resetCutscene()
    {
        cutSceneEnded = true;
        hasShownCutScene = false;
    }

	public void rewardedDRS()
    {
		Adscalls.instance.logSpotIndex("RV_DRSReview",Adscalls.VIDEO);
		// Without a connection the alert's OK button runs backButton, which restores normal time
		// and declines the review.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Time.timeScale = 0;
			ModalPanel.Instance().Alert("Unable to find internet connection.\nCheck your connection and retry", backButton, "OK");
			return;
		}
		// A rewarded video is tried first, then a rewarded interstitial.
		if (Adscalls.instance.isVideoAdAvailable())
		{
			AnalyticsEventSystem.instance.vidoePlace = "RV_DRSReview";
			AnalyticsEventSystem.instance.adLocation = "RV_DRSReview";
			AnalyticsEventSystem.instance.adType = "rewardedVideo";
			AdSystem.instance.showRewardedVideo();
			AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_DRSReview", "yes");
		}
		else if (Adscalls.instance.isInterstitialAdAvailable())
		{
			Adscalls.instance.logSpotIndex("RV_DRSReview", Adscalls.INTERSTITIAL);
			AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_DRSReview", "no");
			AnalyticsEventSystem.instance.vidoePlace = "RV_DRSReview";
			AnalyticsEventSystem.instance.adLocation = "RV_DRSReview";
            AnalyticsEventSystem.instance.interstitialAdSpotLocation = "RV_DRSReview";
			AnalyticsEventSystem.instance.adType = "interstitial";
			AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", "RV_DRSReview", "yes");
			AdSystem.instance.showRewardedInterstitial();
		}
		else
		{
			AnalyticsEventSystem.instance.AdsEvent("rewardedVideo", "RV_DRSReview", "no");
			AnalyticsEventSystem.instance.AdsEvent("rewardedInterstitial", "RV_DRSReview", "no");
			// With neither ad ready, alertForNoInternet rechecks after one frame and, if online,
			// grants the review with no ad.
			StartCoroutine(alertForNoInternet("rewardedDRS"));
		}
	}

	public IEnumerator alertForNoInternet(string calledFromFunction)
	{
		// Waits one frame before checking reachability again.
		yield return 0;
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Time.timeScale = 0;
			ModalPanel.Instance().Alert("Unable to find internet connection.\nCheck your connection and retry", backButton, "OK");
			yield break;
		}
		callback_rewardedDRS();
	}
    public void backButton()
    {
		Time.timeScale = CustomBuildSettings.timeScale_Normal;
		onNoButtonClickListner();
	}

	public void callback_rewardedDRS()
    {
		// Runs after the ad flow; it restores normal time before applying the review.
		DrsPanel.Instance().HideDRSPanel();
		Time.timeScale = CustomBuildSettings.timeScale_Normal;
		// Tops up only an empty count to one so the check in onYesButtonClickListner passes; a
		// positive count is left unchanged.
		if (Umpire.ump.drs.reviewsLeftUser == 0)
		{
			Umpire.ump.drs.reviewsLeftUser = 1;
		}
		onYesButtonClickListner();
	}
	public void EnableUltraEdgeUI()
    {
		isPanelUnable = false;
		UltraEdgePanel.SetActive(false);
		CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
		// slowtime is half the clip: for a 4 second clip, temp is 2 and slowtime is 2.
		float temp =  RecordManager.Instance.clipTime * 50f  /100f;
		slowtime = RecordManager.Instance.clipTime - temp;
		cutSceneEnded = true;
		isCutsceneVisible = false;
		isSniko = true;
		// Plays back at 0.7, pairing the times 0 and slowtime with the values 0.5 and 0.23.
		RecordManager.Instance.startPlayBack(0.7f, new float[] { 0f, slowtime }, new float[] { 0.5f, 0.23f });
    }

	float slowtime;
	float elapsedTime;
	public void EnableHotSpotUI()
    {
		isPanelUnable = false;
		UltraEdgePanel.SetActive(false);
		CamManager.cm.deactivateCutSceneCam(CamManager.cm.umpireCam.gameObject);
		float temp = RecordManager.Instance.clipTime * 50f / 100f;
		slowtime =  RecordManager.Instance.clipTime - temp;
		cutSceneEnded = true;
		isCutsceneVisible = false;
		// Same steps as EnableUltraEdgeUI, except that it raises isHotSpot instead of isSniko.
		isHotSpot = true;
		RecordManager.Instance.startPlayBack(0.7f, new float[] { 0f, slowtime }, new float[] { 0.5f, 0.23f });
	}
}
