/*
 * Picks the bowling action and run-up start point for the current bowler and moves the bowler
 * there. It then starts the bowling animation with the ball in hand and turns animator states into
 * ball delivery. loadBowlerCharacteristics chooses BowlingAction.currentAction and places
 * bowlingPosition from bowler type, handedness and bowlingSide. The move methods and beginBowling
 * then rely on that choice and on the currentBowler field it sets, so it must run first.
 * changeBowlingSide flips the side, updates the batsman's bat hand and animator side, and reloads
 * the characteristics. bowlerRunning is polled to advance a two-stage latch: run-up states set
 * readyToBowl, and the release state consumes it to detach and deliver the ball once.
 */
using UnityEngine;

public class BowlerManager : MonoBehaviour {

	// Deciding which bowler loads when (specially when the game starts)

	public static BowlerManager bm;

	/// <summary>
	/// Refreshed from the innings in most public methods, but beginBowling reads it without
	/// refreshing, so a load or move call must precede it.
	/// </summary>
	public Player currentBowler;

	/// <summary>
	/// Reassigned from currentBowler's animator by UpdateBowler and both move methods before it is
	/// read.
	/// </summary>
	public Animator bowlerAnimator;

	/// <summary>
	/// Set every poll while a run-up state plays and cleared at release, so deliverBall runs once
	/// per delivery and only after a run-up state was seen.
	/// </summary>
	bool readyToBowl;
	bool returnBowlerToOrigin;

	/// <summary>
	/// Only the sign matters: above zero picks the right-side start and release points, zero or
	/// below picks the left side.
	/// </summary>
	public float bowlingSide = 1.0f;

	/// <summary>
	/// Moved to the chosen start point by loadBowlerCharacteristics and used as the walk target by
	/// the move methods.
	/// </summary>
	public Transform bowlingPosition;

	/// <summary>
	/// Hidden while the ball sits in the bowler's hand and shown again at release.
	/// </summary>
	public GameObject BallShadow;

	void Awake() {
		// Last Awake wins, so other scripts reach this through BowlerManager.bm.
		bm = this;
	}

	#region FUNCTIONS CALLED BY OTHER SCRIPTS

	/// <summary>
	/// Moves the runner first, then classifies the bowler in check order fast, spin, sfast. A
	/// bowler flagged as more than one type takes the earliest matching branch, and one with no
	/// flag falls back to fastRight. Example: a right-handed leg spinner with bowlingSide -1 gets
	/// spinRightLeg and a start point of (-0.9, 0, -14).
	/// </summary>
	public void loadBowlerCharacteristics() {

        BattingManager.bm.moveRunnerToNewPositionInstantly();
        #region Classifying various types of bowlers

		currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;

		if(this.currentBowler.info.ability.isFastBowler) {

			if(currentBowler.info.isRightHandedBowler) {
				// The same side rule repeats in every branch: right start point when bowlingSide
				// is positive, otherwise the mirrored left point.
				bowlingPosition.position = (bowlingSide > 0.0f ? (BowlingAction.fastRight.startPositionRightSide) : (BowlingAction.fastRight.startPositionLeftSide));
                BowlingAction.currentAction = BowlingAction.fastRight;

            }
			else {
                bowlingPosition.position = (bowlingSide > 0.0f ? (BowlingAction.fastLeft.startPositionRightSide) : (BowlingAction.fastLeft.startPositionLeftSide));
                BowlingAction.currentAction = BowlingAction.fastLeft;
            }

		} else if(currentBowler.info.ability.isSpinBowler) {

            if(currentBowler.info.isRightHandedBowler) {
                if(currentBowler.info.ability.islegSpinBowler) {
                    bowlingPosition.position = (bowlingSide > 0.0f ? (BowlingAction.spinRightLeg.startPositionRightSide) : (BowlingAction.spinRightLeg.startPositionLeftSide));
                    BowlingAction.currentAction = BowlingAction.spinRightLeg;
                }
                else {
                    bowlingPosition.position = (bowlingSide > 0.0f ? (BowlingAction.spinRightOff.startPositionRightSide) : (BowlingAction.spinRightOff.startPositionLeftSide));
                    BowlingAction.currentAction = BowlingAction.spinRightOff;
                }
            }
            else {
                if(currentBowler.info.ability.islegSpinBowler) {
                    bowlingPosition.position = (bowlingSide > 0.0f ? (BowlingAction.spinLeftLeg.startPositionRightSide) : (BowlingAction.spinLeftLeg.startPositionLeftSide));
                    BowlingAction.currentAction = BowlingAction.spinLeftLeg;
                }
                else {
                    bowlingPosition.position = (bowlingSide > 0.0f ? (BowlingAction.spinLeftOff.startPositionRightSide) : (BowlingAction.spinLeftOff.startPositionLeftSide));
                    BowlingAction.currentAction = BowlingAction.spinLeftOff;
                }
            }
		} else if(currentBowler.info.ability.isSFastBowler) {
            if(currentBowler.info.isRightHandedBowler) {
                bowlingPosition.position = (bowlingSide > 0.0f ? (BowlingAction.sfastRight.startPositionRightSide) : (BowlingAction.sfastRight.startPositionLeftSide));
                BowlingAction.currentAction = BowlingAction.sfastRight;
            }
            else {
                bowlingPosition.position = (bowlingSide > 0.0f ? (BowlingAction.sfastLeft.startPositionRightSide) : (BowlingAction.sfastLeft.startPositionLeftSide));
                BowlingAction.currentAction = BowlingAction.sfastLeft;
            }

        }
		else {
            // Unclassified bowlers are treated as right-handed fast bowlers.
            bowlingPosition.position = (bowlingSide > 0.0f ? (BowlingAction.fastRight.startPositionRightSide) : (BowlingAction.fastRight.startPositionLeftSide));
            BowlingAction.currentAction = BowlingAction.fastRight;
        }

		#endregion

		// The bowler's own range of speeds.
		BowlingAI.bAI.updateSpeedLimitsBasedOnCurrentBowler();
	}

	#region Hittable Related Functions

	/* This function is only to be used if there is one runner taking the run... If two are taking run then only use lefthand rule */
	public void changeBowlingSide() {

		// Requires at least one delivery bowled by this bowler; with an empty list the index is -1
		// and the list indexer throws.
		currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
		BallChar b = currentBowler.deliveriesBowled[(currentBowler.deliveriesBowled.Count - 1) ];

		// Only a four or a six may move the bowler to the other side of the wicket.
		if (b.isSix || b.isFour)
        {
			// Random.Range with ints excludes the upper bound, so it yields 0, 1 or 2 and the side
			// flips with a one-in-three chance; otherwise the current side is passed back
			// unchanged.
			changeBowlingSide(UnityEngine.Random.Range(0, 3) == 1? -1 * (int) bowlingSide : (int) bowlingSide); // User across and round random
		}
	}

	public void changeBowlingSide(int side) {
        // During the tutorial the side is forced to left regardless of the argument, and the
        // batsman's hand and animator side are left untouched.
        if (TutorialManager.IsFTUEActive)
        {
			bowlingSide = -1;
            loadBowlerCharacteristics();
            return;
        }

		bowlingSide = side;

        // A side of exactly 0 falls to the else branch, matching the left-side start points chosen
        // in loadBowlerCharacteristics.
        if(bowlingSide > 0.0f) { // All Round... batsman gets switched to other side and bowling side is right
            Match.mmd.currentInnings.battingTeam.runner.changeBatToHand(false);
            Match.mmd.currentInnings.battingTeam.runner.animator.SetBool(AnHash.isLeftSide, true);
        }
        else { // Across... batsman stays in same side and bowling side is left
            Match.mmd.currentInnings.battingTeam.runner.changeBatToHand(true);
            Match.mmd.currentInnings.battingTeam.runner.animator.SetBool(AnHash.isLeftSide, false);
        }
        // Reloading re-places bowlingPosition for the new side; without it the bowler would walk
        // to the old side's start point.
        loadBowlerCharacteristics();
    }

	#endregion

	#endregion

	// Initialising
	// Called once
	void Start() {
		// Reads release markers from the scene; beginBowling repeats this for every delivery.
		BowlingAction.InitialiseActions();
	}

	public void changeBowler() {

    }

	public void startBowlerManager() {
		
	}

	#region Bowling Animation Related

	void UpdateBowler() {

		// Does nothing outside the "MatchRunning1" game state.
		if(GameManager.gm.currentState == "MatchRunning1") {

			currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
			bowlerAnimator = currentBowler.animator;

			AnimatorStateInfo anInfo = bowlerAnimator.GetCurrentAnimatorStateInfo(0);
			// b1 is true when the animator is in the run-up state of any of the eight actions.
			bool b1 = anInfo.IsName(BowlingAction.fastLeft.animationStateName) || 
				anInfo.IsName(BowlingAction.fastRight.animationStateName) ||
				anInfo.IsName(BowlingAction.sfastLeft.animationStateName) ||
				anInfo.IsName(BowlingAction.sfastRight.animationStateName) ||
				anInfo.IsName(BowlingAction.spinLeftLeg.animationStateName) ||
				anInfo.IsName(BowlingAction.spinLeftOff.animationStateName) ||
				anInfo.IsName(BowlingAction.spinRightLeg.animationStateName) ||
				anInfo.IsName(BowlingAction.spinRightOff.animationStateName);

			// Same check against the names with "Left" appended, e.g. "FastRight" becomes
			// "FastRightLeft"; these are treated as release states.
			bool b2 = anInfo.IsName(BowlingAction.fastLeft.animationStateName + "Left") || 
				anInfo.IsName(BowlingAction.fastRight.animationStateName + "Left") ||
				anInfo.IsName(BowlingAction.sfastLeft.animationStateName + "Left") ||
				anInfo.IsName(BowlingAction.sfastRight.animationStateName  + "Left") ||
				anInfo.IsName(BowlingAction.spinLeftLeg.animationStateName  + "Left") ||
				anInfo.IsName(BowlingAction.spinLeftOff.animationStateName  + "Left") ||
				anInfo.IsName(BowlingAction.spinRightLeg.animationStateName + "Left") ||
				anInfo.IsName(BowlingAction.spinRightOff.animationStateName + "Left");

			// The run-up branch fires beforeDeliverBall on every poll, feeds the AI pointer the
			// state's progress, and arms the release latch.
			if(bowlerAnimator.GetCurrentAnimatorStateInfo(0).IsName("BowlerBalling") | b1) {

                BallDeliverer.bd.beforeDeliverBall();

				if(Match.mmd.currentInnings.isAIBowling) {
					BounceAt.bt.updateAnimation(bowlerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime); // Called for AI only
				}

				// normalizedTime passes 0.5 halfway through the state; the IsShown check makes the
				// controls and radar hide only once.
				if(bowlerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f) { 
                    if (BowlingUser.bUI.bowlingControlsHideByAlpha.IsShown)
                    {
                        BowlingUser.bUI.bowlingControlsHideByAlpha.hide(0.1f);
                        FieldView.instance.hideFieldRadar();
                    }
                }

                readyToBowl = true;

            }
            else if(bowlerAnimator.GetCurrentAnimatorStateInfo(0).IsName("BallLeftHand") | b2) {

                // Without the latch, each poll spent in the release state would deliver the ball
                // again.
                if(readyToBowl) {

                    readyToBowl = false;

					if(Match.mmd.currentInnings.isAIBowling) {
						// Pushes the AI pointer animation to its end point before it is stopped.
						BounceAt.bt.updateAnimation(1.0f);// Called for AI only
					}

                    BounceAt.bt.stopAnimating();

                    // The ball is unparented from the hand before delivery so it no longer follows
                    // the bowler's animation.
                    BallInformationHolder.ballInfo.transform.parent = null;

		            BallDeliverer.bd.deliverBall();

                    BallShadow.SetActive(true);

                    Match.mmd.currentInnings.changeState_bowlerRunning_ballDelivered();

                    readyToBowl = false;

                }
            }
            else if(bowlerAnimator.GetCurrentAnimatorStateInfo(0).IsName("returnToBowl")) {
                if(returnBowlerToOrigin) {
                    returnBowlerToOrigin = true;
                    BounceAt.bt.hidePointer();
                }
            }
        }
    }

    void updateBowlerManager() {
		
	}

    /// <summary>
    /// Uses bowlingPosition, so loadBowlerCharacteristics must have run first; the bowler takes the
    /// "Bowler2" role and faces the batting wicket.
    /// </summary>
    public void moveBowlerToBowlingPosition() {
	
		currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
		currentBowler.assignAnimatorRole("Bowler2");
		bowlerAnimator = currentBowler.animator;
		Match.mmd.currentInnings.bowlingTeam.currentBowler.goToPosition(bowlingPosition.position, StdPositions.s.battingWicket.position);
		
	}

	/// <summary>
	/// Same as moveBowlerToBowlingPosition, but the bowler is placed at once instead of walking.
	/// </summary>
	public void moveBowlerToBowlingPositionInstantly() {

		currentBowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
		currentBowler.assignAnimatorRole("Bowler2");
		bowlerAnimator = currentBowler.animator;
		Match.mmd.currentInnings.bowlingTeam.currentBowler.goToPositionInstantly(bowlingPosition.position, StdPositions.s.battingWicket.position);

    }


	// This function will first transform the bowler into common animation and then go to the start position
	public void beginBowling() {

		// Restarts the delay counted in LateUpdate for sfast bowlers on each delivery.
		timer = 0.0f;

		// Release markers are re-read each delivery, so scene changes to StdPositions take effect
		// before the ball is bowled.
		BowlingAction.InitialiseActions();

		Match.mmd.currentInnings.bowlingTeam.currentBowler.transform.LookAt(StdPositions.s.battingWicket.position);

		// Setting bowler animation parameters

		currentBowler.animator.SetBool(AnHash.IsRightHandedBowler, currentBowler.info.isRightHandedBowler);
        // The animator receives the preset's integer, e.g. 9 for spinRightOff, to pick the run-up
        // animation.
        currentBowler.animator.SetInteger(AnHash.BL_BowlingAction, BowlingAction.currentAction.Animator_BL_BowlingAction);
        currentBowler.animator.SetTrigger(AnHash.BL_beginBowling);

        // AI needs to generate the next ball

        if (Match.mmd.currentInnings.isAIBowling) {
			// The AI's ball is generated before the pointer is shown and animated.
			BowlingAI.bAI.GenerateNextBall();
		}

        // The ball is reset before being parented to the hand so no motion carries over from the
        // previous delivery.
        BallInformationHolder.ballInfo.resetRigidBall();

        BallShadow.SetActive(false);
        
        // Setting Ball
        BallInformationHolder.ballInfo.transform.parent = Match.mmd.currentInnings.bowlingTeam.currentBowler.ballingHandPosition;
        // Snapping the position keeps the ball exactly at the hand marker rather than offset by
        // its old position.
        BallInformationHolder.ballInfo.transform.position = Match.mmd.currentInnings.bowlingTeam.currentBowler.ballingHandPosition.position;

        // Show the pointer
        BounceAt.bt.showPointer();

		if (Match.mmd.currentInnings.isAIBowling) {
			// Only the AI pointer animates; the user places it through the bowling controls.
			BounceAt.bt.startAnimating();
		}

		MyDebug._log(string.Format("<color=violet> Current Action: {0} </color>", BowlingAction.currentAction.actionName));

		// Spin bowlers get a plain run-up and sfast bowlers one with follow-through; fast bowlers
		// get neither call here.
		if(currentBowler.info.ability.isSpinBowler) {
			currentBowler.BowlerRunup(BowlingAction.currentAction);
		}
		else if(currentBowler.info.ability.isSFastBowler) {
			currentBowler.BowlerRunupWithFollowThrough(BowlingAction.currentAction);
		}

    }

    public void bowlerRunning() {
        // Each call advances the run-up and release logic by one step, so this must be called
        // repeatedly while the bowler runs.
        UpdateBowler();
    }

    #endregion

    float timer;
    public bool returnToWicket;
    /// <summary>
    /// Sets returnToWicket only when a run is being taken and the closest fielder exists and holds
    /// neither the "Bowler2" nor the "wicketkeeper4" role.
    /// </summary>
    public void ballHitTravelling() {
        if (BattingManager.bm.takingRun && FieldManager.fm.closestP != null )
        {
            if (FieldManager.fm.closestP.playerRole != "Bowler2" && FieldManager.fm.closestP.playerRole != "wicketkeeper4")
            {
                returnToWicket = true;
            }
        }
    }

    public void LateUpdate()
    {

        if (returnToWicket)
        {
            // The flag is cleared before anything else. For sfast bowlers the early return below
            // then consumes it until ballHitTravelling raises it again.
            returnToWicket = false;
            // Sfast bowlers wait until the accumulated frame time passes 0.4 seconds; timer resets
            // only in beginBowling.
            if (Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isSFastBowler && timer <= 0.4f)
            {
                timer += Time.deltaTime;
                return;
            }
            // The point the bowler moves out of the runner's way toward follows the same sign rule
            // as the bowling side.
            Vector3 destination = bowlingSide > 0f ? StdPositions.s.BowlerGoesOutOfRunnersWayRight.position : StdPositions.s.BowlerGoesOutOfRunnersWayLeft.position;
            Quaternion startPosition = currentBowler.transform.rotation;
            Vector3 bowlerPosition = currentBowler.transform.position;
            Quaternion endPosition = Quaternion.LookRotation(destination - bowlerPosition);
            Quaternion.Angle(startPosition, endPosition);
        }

    }

}
