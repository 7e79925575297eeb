/*
 * Drives the batsman through each delivery, called every frame through
 * BatsmanStrokeSelectionUpdate. While the bowler runs up or the ball is delivered, it passes
 * either a generated swipe (AI batting) or the user's swipe to ShotSelector. While a hit ball
 * travels or comes back, it shows the run controls, and for AI batting it decides when to press
 * run. The staffing coroutine, started by BatsmanMoveControlPannel, slides the batsman sideways
 * along a curve, or in recording mode samples foot movement into recordCurve. The run buttons call
 * BattingManager, gated by canRunButtonFunction, and other scripts reach this object through the
 * static bip.
 */
using System.Collections.Generic;
using UnityEngine;
using MEC;
using UnityEngine.UI;

public class BatsmanInputProcessor : MonoBehaviour
{
	ShotSelector ss;
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static BatsmanInputProcessor bip;
	public float lerpmultiplier = 3.5f;
	public float slidingTime = 1f;
	public float moveDistance = 0.15f;
	/// <summary>
	/// When true, the hit phase does not show the run buttons; it is reset to false as soon as the
	/// innings leaves the two hit states.
	/// </summary>
	public bool onlySIngleRun;
	public Animator batsmanAnimator;
	/// <summary>
	/// Gates runBtn, runBtn2x and cancelRunBtn; changeStateToBowlerRunning sets it back to true for
	/// every delivery.
	/// </summary>
	public bool canRunButtonFunction = true;
	private bool takeRun = true;

	[HideInInspector]
	public bool isSpecialShotAvailable;

	[HideInInspector]
	public ShotBase specialShot;

	[HideInInspector]
	public bool userSpecialShotSelected;

	/// <summary>
	/// True while the playback branch of staffing runs; the strafe buttons check it so a second
	/// movement coroutine is not started on top of the first.
	/// </summary>
	public bool isStaffing;

	Vector3 endPositionStaffing;

	/// <summary>
	/// Starting value of the playback timer in staffing, which stops at 1, so 0.4 gives roughly 0.6
	/// seconds of movement.
	/// </summary>
	public float waitfor;
	public AnimationCurve batsmanStrafeMovement, recordCurve;
	/// <summary>
	/// Chooses the staffing branch: true records foot motion into recordCurve, false plays
	/// batsmanStrafeMovement.
	/// </summary>
	public bool recordOrPlay;
	public Transform L_toe, R_toe, DeltaFrom;
	/// <summary>
	/// AI running state: pressedRunButton marks that the AI has pressed run, and accum counts
	/// seconds since then, with 4 used as a finished marker.
	/// </summary>
	bool pressedRunButton;
	float accum;
	float timeToReachInterceptionPoint;
	Vector3 throwPoint;
	Vector3 ballPositionAtThrow;
	float ballDistance, ballReturnTime;
	/// <summary>
	/// Seconds counted in runningAIUpdate; AIBatting resets it for each new shot and it wraps to 0
	/// after 3.5.
	/// </summary>
	float delay;
	bool canAIRun;
	/// <summary>
	/// Rolled 0 to 5 after each AI shot; the value 3 switches runningAIUpdate to its distance-based
	/// rule.
	/// </summary>
	int randomConditionForRunOut;

	public GameObject runButton, diveBtn;
	public Sprite diveEnable, diveDisable;
	public Image cancelRunButton;
	public GameObject runningCamera, runningUI;
	public bool isRunningAIOn, isDiveOn;
	public bool isON;
	public Image singleRunButton;
	public Image doubleRunButton;
    public CanvasGroup runBtn2XNew, runBtnNew;

	public float test;
	public float test2;
	int randomForMissShot;
	public bool forceWontHitFinally;
	/// <summary>
	/// Lets AIBatting generate only one swipe per ball.
	/// </summary>
	public BallChar lastBallForWhichSwipeWasGenerated;
	Vector2? lastMousePosition;
	Vector3 v;
	/// <summary>
	/// Accumulates horizontal drag until its magnitude passes reqSummationToActivateStrafe, then
	/// triggers one strafe step and starts again from zero.
	/// </summary>
	float strafeSummation;
	public bool strafeUsedInThisBall;
	public float reqSummationToActivateStrafe = 50f;

	private void Awake()
	{
		bip = this;
		hideRunAndCancelRunButtons();
		// Only when the switching coroutine reports a precompile pass.
		if (SwitchingCoroutine.instance.IsPreCompiling) Precompilation();
	}

    private void Precompilation()
    {
		// Only Instance is requested, so static members such as FixTouchDelta are not collected.
		System.Reflection.MethodInfo[] methods = typeof(BatsmanInputProcessor).GetMethods( System.Reflection.BindingFlags.NonPublic |
		                                                                               System.Reflection.BindingFlags.Public |
		                                                                               System.Reflection.BindingFlags.Instance |
		                                                                               System.Reflection.BindingFlags.DeclaredOnly);

		for (int i = 0; i < methods.Length; i++) 
		{
			// Requesting the function pointer makes the runtime compile each method now instead of
			// on its first call during play.
			methods[i].MethodHandle.GetFunctionPointer();
		}
	}

	public void BatsmanStrokeSelectionUpdate()
	{
		// Nothing happens outside the MatchRunning1 game state.
		if (GameManager.gm.currentState == "MatchRunning1")
		{
			if (Match.mmd.currentInnings.inningStates == "bowlerRuning_2" || Match.mmd.currentInnings.inningStates == "balldelivered_3")
			{
				// Refreshed every frame of the delivery states so it follows the current batsman;
				// the hit-phase branch below reuses whatever value was stored here.
				batsmanAnimator = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;

				if (Match.mmd.currentInnings.isAIBatting) {
                    if (!TestScenarios.instance.IsBattingAIDisabled()) {
                        AIBatting();
                    }
				}
				else 
				{
					// Normal controls only take swipes, while the other schemes also read strafe
					// drags during the run-up.
					if (Prefences.p.hasNormalBattingControls()) {
						UserBatting();
					} else {
						UserBatting2();
					}
				}
					
				BatsmanMoveControlPannel.bmc.gameObject.SetActive(true);
				batsmanAnimator.SetBool(AnHash.IsBatsmanBool, true);
				batsmanAnimator.SetBool(AnHash.IsRightHandedBatsman, Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded);
			}
			// Hit phase: the ball is travelling after the shot or being thrown back.
			if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5" || Match.mmd.currentInnings.inningStates == "ballReturningBack_6")
			{
				// Batsman animations play 30% faster while running.
				batsmanAnimator.speed = 1.3f;

				if (!onlySIngleRun)
				{
					showRunAndCancelRunButtons();
				}

				if (Match.mmd.currentInnings.isAIBatting)
				{
					runningAIUpdate();
				}
			}
			else
			{
				// Any other innings state hides the run UI, which also clears isRunningAIOn and
				// pressedRunButton.
				onlySIngleRun = false;
				hideRunAndCancelRunButtons();
			}
		}
	}

	public IEnumerator<float> staffing()
	{
		if(recordOrPlay)
		{
			L_toe = Match.mmd.currentInnings.battingTeam.currentBatsman.L_toe;
			R_toe = Match.mmd.currentInnings.battingTeam.currentBatsman.R_toe;
			DeltaFrom = Match.mmd.currentInnings.battingTeam.currentBatsman.transform;
			Vector3 newPos1 = L_toe.position, newPos2 = R_toe.position, oldPos = DeltaFrom.position;
			float delta1 = 0f, delta2 = 0f;
			Transform preDownFoot;
			// The toe with the lower y counts as the planted foot, and the offsets below are
			// measured from it.
			if (L_toe.position.y < R_toe.position.y)
			{
				preDownFoot = L_toe;
			}
			else
			{
				preDownFoot = R_toe;
			}

			Vector3 deltaFromPosition;
			if (L_toe.position.y < R_toe.position.y)
			{
				preDownFoot = L_toe;
				deltaFromPosition = L_toe.position;
			}
			else
			{
				preDownFoot = R_toe;
				deltaFromPosition = R_toe.position;
			}

			batsmanAnimator.SetTrigger(AnHash.BT_IsStaffingTrigger);

			// Recording lasts 3 seconds of frame time, and t is the key time in seconds.
			float recordFor = 3f, t = 0f, lastValue = 0, pickedFrom = 0;

			while(t < recordFor)
			{
				Transform newFoot;
				if (L_toe.position.y < R_toe.position.y)
				{
					newFoot = L_toe;
				}
				else
				{
					newFoot = R_toe;
				}

				// When the planted foot changes, the reference point moves to the new foot and
				// pickedFrom carries the last value forward, so a value of 0.3 at the switch
				// becomes the new base instead of the curve dropping to 0.
				if(preDownFoot != newFoot)
				{
					deltaFromPosition = newFoot.position;
					preDownFoot = newFoot;
					pickedFrom = lastValue;
				}

				// Each toe's x distance from the reference point, offset by the value carried over
				// from earlier steps.
				delta1 = (L_toe.position - deltaFromPosition).x + pickedFrom;
				delta2 = (R_toe.position - deltaFromPosition).x + pickedFrom;

				// Records the offset of whichever toe is lower on this frame.
				if (L_toe.position.y < R_toe.position.y)
				{
					lastValue = Mathf.Abs (delta1);
					recordCurve.AddKey (t, lastValue);
				}
				else
				{
					lastValue = Mathf.Abs (delta2);
					recordCurve.AddKey (t, lastValue);
				}

				t+= Time.deltaTime;
				yield return Timing.WaitForOneFrame;
			}
		}
		else
		{
			isStaffing = true;
			batsmanAnimator.SetTrigger(AnHash.BT_IsStaffingTrigger);
			// The start position is captured once, and each frame sets an absolute position from
			// it rather than adding to the current one.
			Vector3 deltaFromPosition = Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position;

			float CustomTimer = waitfor;

			while(CustomTimer < 1)
			{

				CustomTimer += Time.deltaTime;
				float fucn = batsmanAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;

				// LeftBtn sets moveToInt to 1 and RightBtn to -1; because the offset is
				// subtracted, left moves the batsman toward -x and right toward +x, scaled by the
				// curve at the current time.
				Vector3 addition = Vector3.right * (float)BatsmanMoveControlPannel.bmc.moveToInt * batsmanStrafeMovement.Evaluate(CustomTimer);
				Vector3 finalPos = deltaFromPosition - addition;
				Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position = finalPos;
				// The batsman transform gets the unmirrored position, while battingPosition gets x
				// mirrored for left-handed batsmen.
				finalPos.x = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? finalPos.x : -finalPos.x;
				BattingManager.bm.battingPosition.position = finalPos;

				yield return Timing.WaitForOneFrame;
			}

			// After the loop, the position is set from the curve at 1.5, past the loop's end at 1,
			// so where the batsman stops does not depend on how the last frame landed.
			Vector3 addition2 = Vector3.right * (float)BatsmanMoveControlPannel.bmc.moveToInt * batsmanStrafeMovement.Evaluate(1.5f);
			Vector3 finalPos2 = deltaFromPosition - addition2;
			Match.mmd.currentInnings.battingTeam.currentBatsman.transform.position = finalPos2;
			finalPos2.x = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? finalPos2.x : -finalPos2.x;
			BattingManager.bm.battingPosition.position = finalPos2;
			yield return Timing.WaitForOneFrame;
			// Cleared one frame after the final placement, which lets a new strafe start.
			isStaffing = false;
		}
	}

	void runningAIUpdate()
	{
		// A snick or a keeper catch blocks the AI from running under either rule.
		bool hasSnicked = BallInformationHolder.ballInfo.Snick || Innings.instance.bowlingTeam.wicketKeeper.ballCaughtWK;

		if(randomConditionForRunOut != 3) 
		{
			if (isRunningAIOn) 
			{
				if (FieldManager.fm.closestP != null) 
                {
                    // Estimates the run window from the closest fielder's time to reach the ball
                    // plus the throw time from that point to the keeper's position.
                    timeToReachInterceptionPoint = FieldManager.fm.closestP.interceptionPointInfo.ballReachingTime;
					throwPoint = StdPositions.s.demoPositionForKeeper.position;
					ballPositionAtThrow = FieldManager.fm.closestP.interceptionPointInfo.position;
					ballDistance = Vector3.Distance (ballPositionAtThrow, throwPoint);
					ballReturnTime = BallInformationHolder.ballInfo.timeReqVsDistanceOfThrow.Evaluate (ballDistance);
					delay += Time.deltaTime;

					// Runs if the time left exceeds 3.1 s and no catch is possible; for example, a
					// 2 s reach plus a 1.5 s throw plus 0.5, minus 0.5 s already in flight, gives
					// 3.5, so the AI runs.
					if (ballReturnTime + timeToReachInterceptionPoint + 0.5f - BallInformationHolder.ballInfo.timeInFlightSinceHit > 3.1f 
					    && !FieldManager.fm.canBeCatched && !hasSnicked) 
					{
						// Waits until half a second of delay has built up before pressing.
						if(!pressedRunButton && delay > 0.5f)
						{
							runBtn();
							pressedRunButton = true;
							accum = 0;
						}

						accum += Time.deltaTime;
						// After 3 seconds it clears pressedRunButton, so on a later frame a
						// further run is pressed if the window still holds.
						if (accum > 3f && pressedRunButton) 
						{
							pressedRunButton = false;
							accum = 4f;
						}
					}
				}

				if (delay > 3.5f) 
					delay = 0;
			}
		}
		else
		{
			// Distance rule: the ball passing 30 units from the origin triggers a run.
			if (isRunningAIOn) 
			{
				if(BallInformationHolder.ballInfo.transform.position.magnitude > 30f && !FieldManager.fm.canBeCatched && !hasSnicked)
				{
					if(!pressedRunButton)
					{
						runBtn();
						pressedRunButton = true;
						accum = 0;
					}

					// If BattingManager is not taking the run, the button is pressed once more,
					// between 0.2 and 2 seconds after the ball passes 35 units; setting accum to 4
					// then stops any repeat.
					if(pressedRunButton && !BattingManager.bm.takingRun)
					{
						if(BallInformationHolder.ballInfo.transform.position.magnitude > 35f)
						{
							accum += Time.deltaTime;
							if (accum > 0.2f & accum < 2f) 
							{
								accum = 4f;
								runBtn ();
							}
						}
					}
				}
			}
		}
	}

	public void disableDiveOnCilck()
	{
		diveBtn.GetComponent<Image>().sprite = diveDisable;
		diveBtn.GetComponent<Animator>().enabled = false;
		diveBtn.GetComponent<Button>().enabled = false;
		// Marks the dive as requested and disables the button so it cannot be pressed again.
		isDiveOn = true;
		MyDebug._log("makeRunnerDive");
	}

	public void enableDive()
	{
		// The dive button is only restored for a human batting side.
		if(!Match.mmd.currentInnings.isAIBatting)
		{
			bip.isDiveOn = false;
			diveBtn.GetComponent<Animator>().enabled = true;
			diveBtn.GetComponent<Button>().enabled = true;
			diveBtn.GetComponent<Image>().sprite = diveEnable;
			diveBtn.SetActive(true);
			isON = true;
		}
	}

	public void runBtn()
	{
		if(canRunButtonFunction)
		{
            // 1f is the normal running speed; runBtn2x passes 1.3f.
            BattingManager.bm.takeRun(1f);
            runningCamera.SetActive(true);
            runningUI.SetActive(true);
            
            if (!Match.mmd.currentInnings.isAIBatting) {
                GameManager.gm.set_Transparency_Raycasttarget(cancelRunButton, 255, true);
            }

			// During the tutorial this restores normal time scale and hides the take-run prompt.
			if(TutorialManager.IsFTUEActive)
			{
				Time.timeScale = CustomBuildSettings.timeScale_Normal;
				TutorialManager.instance.takeRunPanel.SetActive(false);
			}
		}
	}

	public void runBtn2x()
	{
        // The 2x run needs at least one speed boost left in the inventory.
        if (canRunButtonFunction && InventoryData.instance.twoX_Speed_Boost > 0)
        {
            BattingManager.bm.takeRun(1.3f);
            runningCamera.SetActive(true);
            runningUI.SetActive(true);
            
            if (!Match.mmd.currentInnings.isAIBatting) {
                GameManager.gm.set_Transparency_Raycasttarget(cancelRunButton, 255, true);
            }

            if (TutorialManager.IsFTUEActive) {
                Time.timeScale = CustomBuildSettings.timeScale_Normal;
                TutorialManager.instance.takeRunPanel.SetActive(false);
            }
        }
	}

	public void cancelRunBtn()
	{
		if(canRunButtonFunction)
		{
			BattingManager.bm.cancelRun();
		}
	}

	public void showRunAndCancelRunButtons()
	{
        // The buttons are only made visible to a human batsman, when the ball did not hit the body
        // and not in FTUE, but isRunningAIOn is set in every case.
        if (!Match.mmd.currentInnings.isAIBatting && !BallInformationHolder.ballInfo.isBallHitOnBatsmanBody && !Prefences.p.IsFTUE) {
            InGameIAPElements.instance.showRunPanel = true;
            InGameIAPElements.instance.hideAllSelectedSpecialShot();

            GameManager.gm.set_Transparency_Raycasttarget(singleRunButton, 255, true);
            GameManager.gm.set_Transparency_Raycasttarget(doubleRunButton, 255, true);
        }
		isRunningAIOn = true;
	}

	public void hideRunAndCancelRunButtons()
	{
		diveBtn.SetActive(false);
		InGameIAPElements.instance.showRunPanel = false;
		GameManager.gm.set_Transparency_Raycasttarget(cancelRunButton, 0, false);
		// Run buttons keep full alpha but stop taking raycasts, while the cancel button is set
		// fully transparent.
		GameManager.gm.set_Transparency_Raycasttarget(singleRunButton, 255, false);
		GameManager.gm.set_Transparency_Raycasttarget(doubleRunButton, 255, false);

		runningCamera.SetActive(false);
		runningUI.SetActive(false);
		isRunningAIOn = false;
		pressedRunButton = false;
	}

	/// <summary>
	/// Lighter variant that leaves the dive button, run buttons, camera and running UI as they are.
	/// </summary>
	public void hideRunAndCancelRunButtonsRB()
	{
		InGameIAPElements.instance.showRunPanel = false;
		GameManager.gm.set_Transparency_Raycasttarget(cancelRunButton, 0, false);

		isRunningAIOn = false;
		pressedRunButton = false;
    }

	public void changeStateToBowlerRunning()
	{
        if (Prefences.p.hasDefenseLoftButtonBattingControls()){
            PowerMeter.pm.OnGroundButton();
        }
		canRunButtonFunction = true;
		if (Match.mmd.currentInnings.isAIBowling && Prefences.p.hasAdvanceBattingControls()) {
			PowerMeter.pm.highLight (false);
			PowerMeter.pm.show ();
		}
		if (Match.mmd.currentInnings.isAIBowling && Prefences.p.hasDefenseLoftButtonBattingControls()) {
			PowerMeter.pm.show ();
            PowerMeter.pm.OnEnableLoftButton();
		}
		
		// Tap animation variant 0 for bowlers flagged isSFastBowler, 1 for all others, then fired
		// by the trigger.
		if(BowlerManager.bm.currentBowler.info.ability.isSFastBowler)
		{
			Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger(AnHash.BT_TapNumber, 0);
		}
		else
		{
			Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetInteger(AnHash.BT_TapNumber, 1);
		}

		Match.mmd.currentInnings.battingTeam.currentBatsman.animator.SetTrigger(AnHash.BT_TapTrigger);
	}


	public void changeStateToBallDelivered()
	{
		var bAnimator = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
		bAnimator.SetTrigger (AnHash.Ready);
		bAnimator.SetBool(AnHash.BT_StateChangeToDelivered, true);
		BatsmanMoveControlPannel.bmc.hideStrafeControls ();
		if (Prefences.p.hasAdvanceBattingControls()) {
			PowerMeter.pm.highLight (true);
		}
	}

	/// <summary>
	/// The CanvasGroup methods below switch between the run buttons and the cancel button by alpha
	/// and raycast blocking.
	/// </summary>
	public void hideCancelRunButton()
	{
		runBtn2XNew.alpha = 1f;
		runBtn2XNew.blocksRaycasts = true;
		runBtnNew.alpha = 1f;
		runBtnNew.blocksRaycasts = true;
		cancelRunButton.gameObject.SetActive(false);
	}

	public void hideRunsButton()
	{
		runBtn2XNew.alpha = 0f;
		runBtn2XNew.blocksRaycasts = false;
		runBtnNew.alpha = 0f;
		runBtnNew.blocksRaycasts = false;
		cancelRunButton.gameObject.SetActive(true);
	}

	public void showAllRunBtn()
	{
		runBtn2XNew.alpha = 1f;
		runBtn2XNew.blocksRaycasts = true;
		runBtnNew.alpha = 1f;
		runBtnNew.blocksRaycasts = true;
		cancelRunButton.gameObject.SetActive(true);
	}

	void AIBatting()
	{
		Transform batsmanTransform = Match.mmd.currentInnings.battingTeam.currentBatsman.transform;
		BallChar currentBall = BallInformationHolder.ballInfo.ballchar;

		// Waits until the ball's z passes 11 units in front of the batsman, and generates only one
		// swipe per ball.
		if (BallInformationHolder.ballInfo.myTransform.position.z <= batsmanTransform.position.z - 11f || lastBallForWhichSwipeWasGenerated == currentBall)
			return;

		lastBallForWhichSwipeWasGenerated = currentBall;
		// AI swipes always record this fixed position instead of the ball's real one.
		BallInformationHolder.ballInfo.ballPositionWhenSwiped = new Vector3(0f, 0f, 3f);

		SwipeGesture swipe = new SwipeGesture();
		Vector3 direction = Vector3.zero;
		float ballX = BallDeliverer.bd.finalBallPosition.position.x;
		float batsmanX = batsmanTransform.position.x;

		forceWontHitFinally = false;
		// Integer range 0 to 29, so the value 13 forces a miss roughly once in 30 balls.
		randomForMissShot = Random.Range(0, 30);

		if (randomForMissShot == 13)
		{
			forceWontHitFinally = true;
			direction.y = Random.Range(1, -3);
			direction.y = direction.y < 0f ? -1f * Random.Range(1.2f, 2f) : Random.Range(0f, 1f);
			direction.x = (ballX - batsmanX) * 0.55f;
			direction.x += Random.Range(-0.2f, 0.2f);
		}
		else if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			// Right-handed batsman with the ball under x 0.2: a further one-in-25 roll for a
			// forced miss.
			if (ballX < 0.2f)
			{
				randomForMissShot = Random.Range(0, 25);
				if (randomForMissShot == 13)
				{
					forceWontHitFinally = true;
					direction.y = 0.1f;
					direction.x = ballX - batsmanX * 0.75f;
				}
				else
				{
					direction.y = Random.Range(0.2f, -0.5f);
					direction.x = ballX + batsmanX * 0.75f;
				}
			}
			else
			{
				// Balls between 0.2 and 0.4 get a flat swipe; the others get a random upward
				// component up to 0.9.
				if (ballX < 0.4f && ballX > 0.2f)
					direction.y = 0f;
				else
					direction.y = Random.Range(0f, 0.9f);
				direction.x = ballX + batsmanX * 0.75f;
			}
		}
		else if (ballX > -0.2f)
		{
			// Left-handed mirror of the branch above, with a one-in-20 miss roll.
			randomForMissShot = Random.Range(0, 20);
			if (randomForMissShot == 13)
			{
				forceWontHitFinally = true;
				direction.y = 0.1f;
				direction.x = ballX - batsmanX * 0.75f;
			}
			else
			{
				direction.y = Random.Range(0.2f, -0.5f);
				direction.x = ballX + batsmanX * 0.75f;
			}
		}
		else
		{
			if (ballX > -0.4f && ballX < -0.2f)
				direction.y = 0f;
			else
				direction.y = Random.Range(0f, 0.9f);
			direction.x = ballX + batsmanX * 0.75f;
		}

		swipe.direction = direction;
		ShotSelector.ss.isAvailableThenSelectShotAndHit(swipe, currentBall, batsmanAnimator);
		// Resets the running delay and rolls which running rule runningAIUpdate will use for this
		// ball.
		delay = 0f;
		canAIRun = false;
		randomConditionForRunOut = Random.Range(0, 6);
	}

	void UserBatting()
	{
		if (Match.mmd.currentInnings.inningStates == "balldelivered_3")
		{
			TutorialManager.instance.ballTravellingOnPitch();
		}

		acceptUserSwipe();
	}

	void UserBatting2()
	{
		if (Match.mmd.currentInnings.inningStates == "balldelivered_3")
		{
			TutorialManager.instance.ballTravellingOnPitch();
		}
		if (Match.mmd.currentInnings.inningStates == "bowlerRuning_2")
		{
			updatePowerMeterAndStrafeDrag();
		}

		acceptUserSwipe();
	}

	void acceptUserSwipe()
	{
		// A swipe is taken only after delivery, once per ball (userSwipeAccepted), and only if the
		// tutorial accepts it for the current over.
		if (Swipe.isSwipeAvailable && Match.mmd.currentInnings.inningStates == "balldelivered_3"
		    && !BallInformationHolder.ballInfo.ballchar.userSwipeAccepted
		    && TutorialManager.instance.checkForCorrectSwipe(Match.mmd.currentInnings.overManager.currentOver))
		{
			BallChar currentBall = BallInformationHolder.ballInfo.ballchar;
			currentBall.userSwipeAccepted = true;
			BallInformationHolder.ballInfo.ballPositionWhenSwiped = BallInformationHolder.ballInfo.transform.position;
			TutorialManager.instance.hideSwipeToPlayShot();
			TutorialManager.instance.hidePitchUIInstructions();
			ShotSelector.ss.isAvailableThenSelectShotAndHit(Swipe.swipeGesture, currentBall, batsmanAnimator);
			InGameIAPElements.instance.showBattingPanel = false;
		}
	}

	void updatePowerMeterAndStrafeDrag()
	{
		// Touches are ignored while the pause panel is open.
		if (!PauseMenu.pm.pausePanel.activeSelf && Input.touchCount > 0)
		{
			foreach (Touch touch in Input.touches)
			{
				processDrag(touch);
			}
		}
	}

	public void setPowerMeter(float delta)
	{
		// Scales the raw drag delta by 0.01 before adding it to the meter.
		PowerMeter.pm.addFill(delta * 0.01f);
	}

	public void setStrafe(float delta)
	{
		// With the default threshold of 50, drags of 20, 20 and 15 sum to 55, which fires one
		// RightBtn and resets the sum; a negative sum fires LeftBtn.
		strafeSummation += delta;
		if (Mathf.Abs(strafeSummation) > reqSummationToActivateStrafe)
		{
			strafeUsedInThisBall = true;
			bool toRight = strafeSummation > 0f;
			strafeSummation = 0f;
			if (toRight)
				BatsmanMoveControlPannel.bmc.RightBtn();
			else
				BatsmanMoveControlPannel.bmc.LeftBtn();
		}
	}

	void processDrag(Touch touch)
	{
		if (touch.phase == TouchPhase.Moved)
		{
			Vector2 delta = FixTouchDelta(touch);
			// Only drags that are more horizontal than vertical count toward strafing.
			if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
			{
				setStrafe(delta.x);
			}
		}
	}

	public static Vector2 FixTouchDelta(Touch aT)
	{
		// Rescales the touch movement to this frame's duration; a delta measured over 0.033 s with
		// a 0.016 s frame is roughly halved, and a zero touch deltaTime gives NaN or infinity, so
		// the scale falls back to 1.
		float scale = Time.deltaTime / aT.deltaTime;
		if (float.IsNaN(scale) || float.IsInfinity(scale))
			scale = 1f;
		return aT.deltaPosition * scale;
	}
}
