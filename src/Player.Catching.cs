/*
 * Runs a fielder's catch of the batted ball as frame-by-frame coroutines that move the fielder,
 * trigger pick and stand animations, attach the ball to a hand and then settle the delivery.
 * catchBall is a plain Unity coroutine that runs the fielder to bouncePoint and catches when the
 * ball nears the hand. The four MEC variants instead read a precomputed interceptionPointInfo and
 * pace the fielder against BallInformationHolder.ballInfo.timeInFlightSinceHit. Every variant
 * holds the ball for a fixed time, records the fielder on ballchar, and marks a catch wicket
 * unless the delivery is a no-ball or free hit. It then cancels any run in progress, advances the
 * innings state and calls ResetPosition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using VoxelBusters.RuntimeSerialization;
using MEC;

public partial class Player : MonoBehaviour {

    /// <summary>
    /// Three phases: run to bouncePoint, wait until the ball is about to reach hand height, then
    /// poll until the ball reaches the hand. Each phase is a while(true) loop that yields once per
    /// frame.
    /// </summary>
    public IEnumerator catchBall() {
        Transform ballT = BallInformationHolder.ballInfo.transform;
        Vector3 deltaHandToRoot = new Vector3(0f, 0.62f, 0.22f);
		// timeElapsed is a shared field that this coroutine resets here and then accumulates
		// through every phase.
		timeElapsed = 0f;
		while (true) {
			// Ball position flattened to y = 0. It is used only as the LookAt target once the
			// fielder arrives.
			Vector3 point = BallInformationHolder.ballInfo.transform.position;
			point.y = 0f;
            timeElapsed += Time.deltaTime;
			Vector3 diff = bouncePoint - transform.position;
			// Snaps once the fielder is within two frames of travel. For example, at speed 6 and
			// deltaTime 0.02 the threshold is 0.24 and each step is 0.12, so the fielder lands
			// exactly on bouncePoint instead of stepping past it.
			if (diff.magnitude < 2*Time.deltaTime*fielderRunningSpeed) {              
					transform.position = bouncePoint;
                    transform.LookAt(point);
					// Yields on the snap frame before breaking, because the break skips the yield
					// at the bottom of the loop.
					yield return null;
					break;
				} else {
					// Moves a fixed distance of speed × deltaTime per frame along the unit
					// direction, so travel is frame-rate independent.
					transform.position = transform.position + diff.normalized * Time.deltaTime * fielderRunningSpeed;
                transform.LookAt(transform.position+speedV);
                }
			yield return null;
		}
        // Computed once after arrival. The phases below compare it with the ball's live flight
        // time.
        float timeToReachCatchHeight = BallInformationHolder.ballInfo.ballPath.timeForBallToReachCatchHeight(deltaHandToRoot.y);
        while (true)           
        {
            timeElapsed += Time.deltaTime;
            // Remaining time until the ball reaches hand height. For example, 2.0 − 1.6 = 0.4,
            // which starts the catch animation when timeAfterWhichToInitiateCatch is 0.5, so the
            // animation is under way before the ball arrives.
            float timeToReachCatch=timeToReachCatchHeight-BallInformationHolder.ballInfo.timeInFlightSinceHit;
            if (timeToReachCatch<timeAfterWhichToInitiateCatch)
            {
                animator.SetInteger(AnHash.Fld_PickType, PickType.catchPick.Fld_PickType);
                animator.SetTrigger(AnHash.Fld_pickBall);
                break;
            }
            yield return null;
        }       
            Vector3 deltaPosition;
            while (true)
        {
            // Yields first, so the hand check begins on the frame after the pick trigger.
            yield return null;
            float timeToReachCatch = timeToReachCatchHeight - BallInformationHolder.ballInfo.timeInFlightSinceHit;
            timeElapsed += Time.deltaTime;
            // World position of the hand point, built from the root position plus the offset
            // rotated into the fielder's facing.
            deltaPosition = this.transform.position + this.transform.rotation * deltaHandToRoot;
            float val = Vector3.Distance(ballT.position, deltaPosition);
            // The catch completes when the ball is within 0.5 of the hand point, or when the
            // predicted time to catch height has already passed. The second test ends the loop
            // even if the ball never comes that close.
            if (val < 0.5f|| timeToReachCatch<0f) {
                    // Parents the ball to the right hand so it follows the animation.
                    ballT.parent = rightHandTransform;
                    ballT.position = rightHandTransform.position;
                    // Clears velocities and makes the body kinematic so physics stops moving the
                    // parented ball.
                    Rigidbody rigidBody = BallInformationHolder.ballInfo.rigidBody;
                    rigidBody.velocity = Vector3.zero;
                    rigidBody.useGravity = false;
                    rigidBody.angularVelocity = Vector3.zero;
                    rigidBody.isKinematic = true;
                    BallInformationHolder.ballInfo.resetRigidBall();
                    animator.SetInteger(AnHash.Fld_ThrowType, 1);
                    animator.SetTrigger(AnHash.Fld_standAfterPick);
                    CommentryAudio.ca.NiceCatchSentence();
                    // Holds the ball for just over 1.3 seconds of frame time. At 60 fps this is
                    // about 79 frames.
                    float time = 0f;
                    while (true)
                    {
                        yield return null;
                        time = time + Time.deltaTime;
                        if (time > 1.3f)
                        {
                            break;
                        }
                    }
                    // Detaches the ball and places it at getThrowHand, keeping it kinematic.
                    BallInformationHolder.ballInfo.transform.parent = null;
                    BallInformationHolder.ballInfo.transform.position = getThrowHand.position;
                    BallInformationHolder.ballInfo.rigidBody.isKinematic = true;
                    // On a no-ball or free hit, only who fielded it and where are recorded, with
                    // no wicket.
                    if (BallInformationHolder.ballInfo.ballchar.isNoBall || BallInformationHolder.ballInfo.ballchar.isFreeHit)
                    {
                        BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
                        BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
                    }
                    else {
                        BallInformationHolder.ballInfo.ballchar.isWicket = true;
                        BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.CATCH;
                        BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
                        BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
                        // setOut receives ballchar after isWicket and outType are set, so these
                        // assignments must come first.
                        Match.mmd.currentInnings.battingTeam.currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
                    }
                    // The caught commentary plays in both branches above.
                    CommentryAudio.ca.playAudio(CommentryAudio.ca.commentaryPack.ThatsOuttCaughtInTheField);

                    // If the batsmen were running, stops the runner's movement and restores normal
                    // animation speed.
                    if (BattingManager.bm.takingRun)
                    {
                        Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
                        Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
                        Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
                        Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
                    }
                    // Advances the innings state, then ResetPosition returns the ball. The break
                    // ends the coroutine.
                    Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
                    BallInformationHolder.ballInfo.ResetPosition();
                    break;
                } 
		}
	}



    /// <summary>
    /// MEC coroutine that paces the fielder from fielderStartingPoint to a computed intercept point
    /// against the ball's flight time, instead of running at a fixed speed.
    /// </summary>
    public IEnumerator<float> _catchBall()
    {
        // Delays the whole action when waitTimebeforeBeginingAction is positive.
        if (interceptionPointInfo.waitTimebeforeBeginingAction>0f)
            yield return Timing.WaitForSeconds(interceptionPointInfo.waitTimebeforeBeginingAction);
        // Only these two exact role strings set the BL_field animator flag.
        if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
            animator.SetBool(AnHash.BL_field, true);
        Transform ballT = BallInformationHolder.ballInfo.transform;
        Vector3 deltaFielderCatchLocation = new Vector3(-0.0770000070f, 0, 0.566999972f);
        timeElapsed = 0f;
        
        // Moves the root back from positionX0Z by the catch offset rotated into fielderDirection.
        // This puts the offset catch location, not the root, on the intercept point.
        Vector3 interceptPoint= interceptionPointInfo.positionX0Z-  Quaternion.LookRotation(interceptionPointInfo.fielderDirection) * deltaFielderCatchLocation ;

        while (true)           {          
            
            // After fielderReachingTime the fielder is pinned to the intercept point. Before that,
            // the position comes from elapsed flight time rather than speed.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.fielderReachingTime)
            {
                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
            }
            else
            {
                // The lerp factor counts time from the end of the wait. For example, with wait
                // 0.5, reach 2.5 and flight 1.5, the factor is (1.5 − 0.5) / (2.5 − 0.5) = 0.5,
                // halfway. Clamp01 keeps the factor within 0..1.
                transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((BallInformationHolder.ballInfo.timeInFlightSinceHit - interceptionPointInfo.waitTimebeforeBeginingAction) / (interceptionPointInfo.fielderReachingTime-interceptionPointInfo.waitTimebeforeBeginingAction) ));
                // Turns gradually toward the intercept point at a rate of 10 × deltaTime per
                // frame.
                transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(interceptPoint - transform.position),Time.deltaTime*10f);
            }
            // Starts the catch animation timeAfterWhichToInitiateCatch seconds before the ball
            // reaches the intercept, and snaps the fielder into place.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.ballReachingTime - timeAfterWhichToInitiateCatch)
            {
                animator.SetInteger(AnHash.Fld_PickType, PickType.catchPick.Fld_PickType);                
                animator.SetTrigger(AnHash.Fld_pickBall);
                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }       
        while (true)
        {
            // This lerp uses flight / fielderReachingTime without the wait offset. It holds
            // interceptPoint once the flight time passes fielderReachingTime.
            transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((BallInformationHolder.ballInfo.timeInFlightSinceHit ) / (interceptionPointInfo.fielderReachingTime  )));
            // The catch happens purely on time, once the flight time passes ballReachingTime, with
            // no distance test.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit>interceptionPointInfo.ballReachingTime)
            {
                // Attaches the ball to the left hand. It clears moveUsingBallPath so the path
                // stops driving the ball, and leaves the rigidbody untouched.
                ballT.parent = leftHandTransform;
                ballT.position = leftHandTransform.position;
                BallInformationHolder.ballInfo.moveUsingBallPath = false;
                animator.SetInteger(AnHash.Fld_ThrowType, 1);
                animator.SetTrigger(AnHash.Fld_standAfterPick);
                CommentryAudio.ca.NiceCatchSentence();
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }
        // Same hold of just over 1.3 seconds as in catchBall, counted with MEC frame yields.
        float time = 0f;
        while (true)
        {
            yield return Timing.WaitForOneFrame;
            time = time + Time.deltaTime;
            if (time > 1.3f)
            {
                break;
            }
        }
        // From here the outcome matches catchBall: release at the throw hand, record the result,
        // stop any run, advance state and reset the ball.
        BallInformationHolder.ballInfo.transform.parent = null;
        BallInformationHolder.ballInfo.transform.position = getThrowHand.position;
        BallInformationHolder.ballInfo.rigidBody.isKinematic = true;
        if (BallInformationHolder.ballInfo.ballchar.isNoBall || BallInformationHolder.ballInfo.ballchar.isFreeHit)
        {
            BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
            BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
        }
        else
        {
            BallInformationHolder.ballInfo.ballchar.isWicket = true;
            BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.CATCH;
            BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
            BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
            Match.mmd.currentInnings.battingTeam.currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
        }
        CommentryAudio.ca.playAudio(CommentryAudio.ca.commentaryPack.ThatsOuttCaughtInTheField);
        if (BattingManager.bm.takingRun)
        {
            Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
            Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
            Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
            Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
        }
        Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
        BallInformationHolder.ballInfo.ResetPosition();
    }

    /// <summary>
    /// Same flow as _catchBall, but with no sideways catch offset and a different pick type for the
    /// animator.
    /// </summary>
    public IEnumerator<float> _catchBallGrounded()
    {
        if (interceptionPointInfo.waitTimebeforeBeginingAction > 0f)
            yield return Timing.WaitForSeconds(interceptionPointInfo.waitTimebeforeBeginingAction);
        if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
            animator.SetBool(AnHash.BL_field, true);
        Transform ballT = BallInformationHolder.ballInfo.transform;
        // Offset only forward along fielderDirection, so the intercept point is pulled straight
        // back.
        Vector3 deltaFielderCatchLocation = new Vector3(0f, 0, 0.566999972f);
        timeElapsed = 0f;

        Vector3 interceptPoint = interceptionPointInfo.positionX0Z - Quaternion.LookRotation(interceptionPointInfo.fielderDirection) * deltaFielderCatchLocation;

        while (true)
        {

            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.fielderReachingTime)
            {
                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
            }
            else
            {
                transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((BallInformationHolder.ballInfo.timeInFlightSinceHit - interceptionPointInfo.waitTimebeforeBeginingAction) / (interceptionPointInfo.fielderReachingTime - interceptionPointInfo.waitTimebeforeBeginingAction)));
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(interceptPoint - transform.position), Time.deltaTime * 10f);
            }
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.ballReachingTime - timeAfterWhichToInitiateCatch)
            {
                // Pick type 15 is passed directly here rather than catchPick's value.
                animator.SetInteger(AnHash.Fld_PickType, 15);                
                animator.SetTrigger(AnHash.Fld_pickBall);

                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }
        while (true)
        {
            transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((BallInformationHolder.ballInfo.timeInFlightSinceHit  ) / (interceptionPointInfo.fielderReachingTime  )));
            // As in _catchBall, the catch completes once the flight time passes ballReachingTime.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.ballReachingTime)
            {
                ballT.parent = leftHandTransform;
                ballT.position = leftHandTransform.position;
                BallInformationHolder.ballInfo.moveUsingBallPath = false;
                animator.SetInteger(AnHash.Fld_ThrowType, 1);
                animator.SetTrigger(AnHash.Fld_standAfterPick);
                CommentryAudio.ca.NiceCatchSentence();
                
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }
        // Holds for just over 1.3 seconds before releasing the ball and settling the delivery as
        // the other variants do.
        float time = 0f;
        while (true)
        {
            yield return Timing.WaitForOneFrame;
            time = time + Time.deltaTime;
            if (time > 1.3f)
            {
                break;
            }
        }
        BallInformationHolder.ballInfo.transform.parent = null;
        BallInformationHolder.ballInfo.transform.position = getThrowHand.position;
        BallInformationHolder.ballInfo.rigidBody.isKinematic = true;
        if (BallInformationHolder.ballInfo.ballchar.isNoBall || BallInformationHolder.ballInfo.ballchar.isFreeHit)
        {
            BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
            BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
        }
        else
        {
            BallInformationHolder.ballInfo.ballchar.isWicket = true;
            BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.CATCH;
            BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
            BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
            Match.mmd.currentInnings.battingTeam.currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
        }
        CommentryAudio.ca.playAudio(CommentryAudio.ca.commentaryPack.ThatsOuttCaughtInTheField);
        if (BattingManager.bm.takingRun)
        {
            Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
            Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
            Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
            Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
        }
        Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
        BallInformationHolder.ballInfo.ResetPosition();
    }

    /// <summary>
    /// Chest-catch variant with no initial wait and no catch offset, using its own lead time and a
    /// longer hold.
    /// </summary>
    public IEnumerator<float> _catchBallOnChest()
    {
        // Unlike the other MEC variants, it does not wait for waitTimebeforeBeginingAction.
        if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
            animator.SetBool(AnHash.BL_field, true);
        Transform ballT = BallInformationHolder.ballInfo.transform;
        Vector3 deltaFielderCatchLocation = new Vector3(0f, 0, 0f);
        timeElapsed = 0f;

        // With a zero offset, interceptPoint equals positionX0Z.
        Vector3 interceptPoint = interceptionPointInfo.positionX0Z - Quaternion.LookRotation(interceptionPointInfo.fielderDirection) * deltaFielderCatchLocation;

        while (true)
        {

            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.fielderReachingTime)
            {
                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
            }
            else
            {
                // The factor is flight / fielderReachingTime with no wait term. For example, a
                // flight of 1.0 with reach 2.0 gives 0.5.
                transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((BallInformationHolder.ballInfo.timeInFlightSinceHit) / (interceptionPointInfo.fielderReachingTime )));
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(interceptPoint - transform.position), Time.deltaTime * 10f);
            }
            // Uses timeAfterWhichToInitiateChestCatch as the lead time and pick type 9.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.ballReachingTime - timeAfterWhichToInitiateChestCatch)
            {
                animator.SetInteger(AnHash.Fld_PickType, 9);
                animator.SetTrigger(AnHash.Fld_pickBall);
                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }
        while (true)
        {
            transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((BallInformationHolder.ballInfo.timeInFlightSinceHit ) / (interceptionPointInfo.fielderReachingTime )));
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.ballReachingTime)
            {
                ballT.parent = leftHandTransform;         
                ballT.position = leftHandTransform.position;
                BallInformationHolder.ballInfo.moveUsingBallPath = false;
                animator.SetInteger(AnHash.Fld_ThrowType, 1);
                animator.SetTrigger(AnHash.Fld_standAfterPick);
                CommentryAudio.ca.NiceCatchSentence();
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }
        // Holds for just over 1.7 seconds instead of 1.3.
        float time = 0f;
        while (true)
        {
            yield return Timing.WaitForOneFrame;
            time = time + Time.deltaTime;
            if (time > 1.7f)
            {
                break;
            }
        }
        BallInformationHolder.ballInfo.transform.parent = null;
        BallInformationHolder.ballInfo.transform.position = getThrowHand.position;
        BallInformationHolder.ballInfo.rigidBody.isKinematic = true;
        if (BallInformationHolder.ballInfo.ballchar.isNoBall || BallInformationHolder.ballInfo.ballchar.isFreeHit)
        {
            BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
            BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
        }
        else
        {
            BallInformationHolder.ballInfo.ballchar.isWicket = true;
            BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.CATCH;
            BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
            BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
            Match.mmd.currentInnings.battingTeam.currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
        }
        CommentryAudio.ca.playAudio(CommentryAudio.ca.commentaryPack.ThatsOuttCaughtInTheField);
        if (BattingManager.bm.takingRun)
        {
            Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
            Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
            Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
            Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
        }
        Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
        BallInformationHolder.ballInfo.ResetPosition();
    }

    // for one hand catch
    public IEnumerator<float> _catchBallByOneHand()
    {
		// One-hand variant with no initial wait. It uses its own offset, lead time and pick type
		// 10.
		if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
			animator.SetBool (AnHash.BL_field, true);
        
		Transform ballT = BallInformationHolder.ballInfo.transform;
        // Writes the shared field deltaHandToRootForOneHandCatch on every call, so other code
        // reading that field sees this value afterward.
        deltaHandToRootForOneHandCatch = new Vector3(-0.16f, 0, 0.22f);

        timeElapsed = 0f;
		// Subtracts the rotated sideways-and-forward offset so the catching hand's location lands
		// on positionX0Z.
		Vector3 interceptPoint = interceptionPointInfo.positionX0Z - Quaternion.LookRotation (interceptionPointInfo.fielderDirection) * deltaHandToRootForOneHandCatch;
		while (true) {

			if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.fielderReachingTime) {
				transform.position = interceptPoint;
				transform.LookAt(-interceptionPointInfo.ballDirection);
			}else{
				transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((BallInformationHolder.ballInfo.timeInFlightSinceHit ) / (interceptionPointInfo.fielderReachingTime  )));
				transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(interceptPoint - transform.position),Time.deltaTime*10f);
			}
				// Starts the one-hand animation timeAfterWhichToInitiateOneHandCatch seconds
				// before ballReachingTime.
				if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.ballReachingTime-timeAfterWhichToInitiateOneHandCatch)
				{
				animator.SetInteger(AnHash.Fld_PickType, 10);
				animator.SetTrigger(AnHash.Fld_pickBall);				
				transform.position = interceptPoint;
				transform.LookAt(-interceptionPointInfo.ballDirection);
				yield return Timing.WaitForOneFrame;
				break;
				}
				yield return Timing.WaitForOneFrame;
		}       
		while (true)
		{
			transform.position = Vector3.Lerp (interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01 ((BallInformationHolder.ballInfo.timeInFlightSinceHit ) / (interceptionPointInfo.fielderReachingTime  )));
			// Attaches the ball to the left hand once flight time passes ballReachingTime and
			// stops path-driven movement.
			if (BallInformationHolder.ballInfo.timeInFlightSinceHit>interceptionPointInfo.ballReachingTime) {
				ballT.parent = leftHandTransform;
				ballT.position = leftHandTransform.position;
				BallInformationHolder.ballInfo.moveUsingBallPath = false;
				animator.SetInteger(AnHash.Fld_ThrowType, 1);
				animator.SetTrigger(AnHash.Fld_standAfterPick);
				CommentryAudio.ca.NiceCatchSentence ();

				yield return Timing.WaitForOneFrame;
				break;
			}
			yield return Timing.WaitForOneFrame;
		}
		// Holds for just over 1.7 seconds, then settles the delivery like the other variants.
		float time = 0f;
		while (true)
		{
			yield return Timing.WaitForOneFrame;
			time = time + Time.deltaTime;
			if (time > 1.7f)
			{           
				break;
			}
		}
		BallInformationHolder.ballInfo.transform.parent = null;
		BallInformationHolder.ballInfo.transform.position = getThrowHand.position;
		BallInformationHolder.ballInfo.rigidBody.isKinematic = true;
		if (BallInformationHolder.ballInfo.ballchar.isNoBall || BallInformationHolder.ballInfo.ballchar.isFreeHit)
		{
			BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
			BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
		}
		else
		{
			BallInformationHolder.ballInfo.ballchar.isWicket = true;
			BallInformationHolder.ballInfo.ballchar.outType = OUT_TYPE.CATCH;
			BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
			BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
			Match.mmd.currentInnings.battingTeam.currentBatsman.setOut(BallInformationHolder.ballInfo.ballchar);
		}
		CommentryAudio.ca.playAudio(CommentryAudio.ca.commentaryPack.ThatsOuttCaughtInTheField);
		if (BattingManager.bm.takingRun)
		{
			Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
			Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
			Match.mmd.currentInnings.battingTeam.runner.cancelGoToPosition();
			Match.mmd.currentInnings.battingTeam.runner.animator.speed = 1f;
		}
		Match.mmd.currentInnings.changeState_ballDelivered_BeginState();
		BallInformationHolder.ballInfo.ResetPosition();
	}
}
