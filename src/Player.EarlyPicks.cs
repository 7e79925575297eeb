/*
 * Coroutines that run a fielder's early pick: they move him to where the ball will be, start the
 * pick animation ahead of the ball, fix the ball in his right hand, turn him toward his target and
 * let the ball go. reachEarlyNormalPick is a Unity coroutine that steers by a live intercept
 * course each frame. The MEC versions instead slide the fielder along the path stored in
 * interceptionPointInfo, timed by the ball's time in flight since the hit. A pick that goes ahead
 * sets isReachEarlyNormalPick while it runs and clears it at the end, and sets
 * FieldManager.fm.nearFielderExists when the pick starts. SetThrowParams writes the target end and
 * the direct-hit choice to WicketKeeperManager, so it must run before SetBallThrowPosition and the
 * turn that read them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MEC;

public partial class Player : MonoBehaviour
{
    /// <summary>
    /// The first call only sets GameManager's runOnlyOnce_reachEarlyNormalPick and ends after one
    /// frame, with no pick; later calls run the pick. ptlessThan, waitTimeToGrab,
    /// rotateLerpmultiple and waitbeforeLeaveHand are read from the class here, not from locals as
    /// in the MEC versions below.
    /// </summary>
    IEnumerator reachEarlyNormalPick()
    {
        if (!GameManager.gm.runOnlyOnce_reachEarlyNormalPick)
        {
            GameManager.gm.runOnlyOnce_reachEarlyNormalPick = true;
            yield return null;
            yield break;
        }

        isReachEarlyNormalPick = true;

        Transform ballT = BallInformationHolder.ballInfo.transform;
        Rigidbody ballR = BallInformationHolder.ballInfo.rigidBody;

        // The hand sits 0.317 in front of the root along the fielder's facing, so fielderPos below
        // is the hand's ground point, not the root's.
        Vector3 deltaHandToRoot = new Vector3(0, 0, 0.317f);


        while (true)
        {

            Vector3 vel = MyMath.setY(ballR.velocity, 0);
            // Everything is flattened to the ground plane. A ball moving faster than 0.1 is aimed
            // at where it will be after timeRequiredByReachEarlyNormalPickToPick (0.35 s): at 10
            // per second along x, that is 3.5 ahead.
            Vector3 ballPos = vel.magnitude > 0.1f ? MyMath.setY((ballT.position), 0) + vel * PickType.timeRequiredByReachEarlyNormalPickToPick : MyMath.setY((ballT.position), 0);
            Vector3 fielderPos = transform.position + transform.rotation * deltaHandToRoot;

            // The course is worked out for 1 below the running speed and the closest approach for
            // 0.5 below, while the step below moves at full speed. interceptPos lies along the
            // course at |timeToInterceptPoint2| from the hand.
            Vector3 interceptCourse = CalculateInterceptCourse(ballPos, vel, fielderPos, FieldManager.fm.fielderRunningSpeed - 1f);
            timeToInterceptPoint2 = FindClosestPointOfApproach(ballPos, vel, fielderPos, interceptCourse.normalized * (FieldManager.fm.fielderRunningSpeed - 0.5f));
            Vector3 interceptPos = fielderPos + interceptCourse.normalized * Mathf.Abs(timeToInterceptPoint2);

            // Turning about the root would swing the hand sideways. Measuring the hand again after
            // the turn and shifting the root by deltaP keeps the hand where it was, so he turns
            // about his hand.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((interceptPos - fielderPos)), Time.deltaTime * 10);
            Vector3 handWithFielderPos = transform.position + transform.rotation * deltaHandToRoot;
            Vector3 deltaP = (fielderPos - handWithFielderPos);
            transform.position += deltaP;
            transform.position += interceptCourse.normalized * Time.deltaTime * FieldManager.fm.fielderRunningSpeed;


            // Once the closest approach is under ptlessThan, the pick starts. 8 is
            // PickType.reachEarlyNormalPick's Fld_PickType, and he snaps to interceptPos.
            if (timeToInterceptPoint2 < ptlessThan)
            {
                FieldManager.fm.nearFielderExists = true;
                animator.SetInteger(AnHash.Fld_PickType, 8);
                animator.SetTrigger(AnHash.Fld_pickBall);
                transform.position = interceptPos;
                yield return null;
                break;
            }
            yield return null;
        }

        float timePassed = 0;
        while (true)
        {
            timePassed += Time.deltaTime;
            // The ball joins the hand waitTimeToGrab after the pick starts. Parenting it at local
            // zero with moveUsingBallPath off keeps it fixed to the hand.
            if (timePassed > waitTimeToGrab)
            {
                ballT.parent = rightHandTransform;
                BallInformationHolder.ballInfo.isBallInFielderHand = true;
                BallInformationHolder.ballInfo.fielderWhoHasBallInHand = this;

                BallInformationHolder.ballInfo.transform.localPosition = Vector3.zero;
                BallInformationHolder.ballInfo.moveUsingBallPath = false;
                yield return null;
                break;
            }
            yield return null;
        }

        CommentryAudio.ca.NiceFielding2Words();
        yield return new WaitForSeconds(0.1f);


        Quaternion startRotation = transform.rotation;

        float lerpTime = 0;

        while (true)
        {
            // The turn to the keeper takes 1/rotateLerpmultiple seconds. Quaternion.Lerp clamps
            // its fraction, and the snap at the end sets the exact facing.
            lerpTime += Time.deltaTime * rotateLerpmultiple;
            transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(WicketKeeperManager.wkm.keperPosition.position - transform.position), lerpTime);
            if (lerpTime > 1f)
            {
                transform.rotation = Quaternion.LookRotation(WicketKeeperManager.wkm.keperPosition.position - transform.position);
                break;
            }
            yield return null;
        }


        // When he lets go, the ball is unparented and made kinematic, and who fielded it and where
        // are recorded on the ball before the innings changes to the ball-returning state.
        yield return new WaitForSeconds(waitbeforeLeaveHand);
        ballT.parent = null;
        BallInformationHolder.ballInfo.isBallInFielderHand = false;
        BallInformationHolder.ballInfo.fielderWhoHasBallInHand = null;
        ballR.isKinematic = true;
        BallInformationHolder.ballInfo.ballchar.fieldedBy = this;
        BallInformationHolder.ballInfo.ballchar.fieldedAt = transform.position;
        Match.mmd.currentInnings.changeState_BallHittedTravelling_ballReturningBack();
        isReachEarlyNormalPick = false;
    }

    /// <summary>
    /// For the roles Bowler2 and wicketkeeper4 the animator's BL_field flag is set; these two roles
    /// also get the pick-only ending when the batsmen are not running.
    /// </summary>
    IEnumerator<float> _reachEarlyNormalPick(bool isAvgVelo)
    {
        if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
        {
            animator.SetBool(AnHash.BL_field, true);
        }
        isReachEarlyNormalPick = true;
        Transform ballT = BallInformationHolder.ballInfo.transform;
        Rigidbody ballR = BallInformationHolder.ballInfo.rigidBody;
        Vector3 deltaHandToRoot = new Vector3(0, 0, 0.317f);
        // An average-paced ball (isAvgVelo) is grabbed 0.35 s after the pick starts, a fast one
        // after 0.28 s.
        float waitTimeToGrab = isAvgVelo ? 0.35f : 0.28f;// avg 0.35     fast 0.28
        // The pick starts at a share of ballReachingTime. For an average ball it is 0.9 of it
        // below 10 s and 0.78 from 10 s up; for a fast ball it is 0.8. With ballReachingTime 2
        // that gives 1.8 s for an average ball and 1.6 s for a fast one.
        float timeToPlayAnim = isAvgVelo ? interceptionPointInfo.ballReachingTime < 10 ? interceptionPointInfo.ballReachingTime * 0.9f : interceptionPointInfo.ballReachingTime * 0.78f : interceptionPointInfo.ballReachingTime * 0.8f;

        // The root stands 0.317 past the ball's ground point along the ball's flat direction. With
        // him facing the incoming ball, his hand (0.317 ahead of the root) is on that point.
        Vector3 interceptPoint = interceptionPointInfo.positionX0Z + (MyMath.setY(interceptionPointInfo.ballDirection, 0) * deltaHandToRoot.z);

        while (true)
        {
            Vector3 vel = MyMath.setY(ballR.velocity, 0);
            Vector3 ballPos = vel.magnitude > 0.1f ? MyMath.setY((ballT.position), 0) + vel * PickType.timeRequiredByReachEarlyNormalPickToPick : MyMath.setY((ballT.position), 0);
            Vector3 fielderPos = transform.position + transform.rotation * deltaHandToRoot;

            // From 99% of fielderReachingTime on, he holds at the intercept point.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.fielderReachingTime * 0.99f)
            {
                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
            }
            else
            {
                // Before that, his position is the fraction of fielderReachingTime elapsed since
                // the hit, so he arrives on time at any frame rate. With fielderReachingTime 2 and
                // 0.5 s in flight, he is a quarter of the way from fielderStartingPoint.
                transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01(BallInformationHolder.ballInfo.timeInFlightSinceHit / interceptionPointInfo.fielderReachingTime));
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((interceptPoint - transform.position)), Time.deltaTime * 10);
            }

            // With the batsmen not running, Bowler2 and wicketkeeper4 only pick the ball
            // (Fld_PickType 14, the value of PickType.pickOnly), the run and cancel buttons are
            // hidden and onlySIngleRun is set. Anyone else gets a throw type: 5 for an average
            // ball, 8 for a fast one.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > timeToPlayAnim)
            {
                FieldManager.fm.nearFielderExists = true;
                if ((playerRole == "Bowler2" || playerRole == "wicketkeeper4") && !BattingManager.bm.takingRun)
                {
                    BatsmanInputProcessor.bip.hideRunAndCancelRunButtons();
                    BatsmanInputProcessor.bip.onlySIngleRun = true;
                    animator.SetInteger(AnHash.Fld_PickType, 14);
                }
                else
                {
                    if (isAvgVelo)
                    {
                        animator.SetInteger(AnHash.Fld_ThrowType, 5);
                    }
                    else
                    {
                        animator.SetInteger(AnHash.Fld_ThrowType, 8);
                    }
                }
                animator.SetTrigger(AnHash.Fld_pickBall);

                transform.position = interceptPoint;

                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }


        float timePassed = 0;
        while (true)
        {
            timePassed += Time.deltaTime;
            // _setBallInfo fixes the ball in the right hand waitTimeToGrab after the pick starts.
            if (timePassed > waitTimeToGrab)
            {
                _setBallInfo(ballT, rightHandTransform);
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }

        CommentryAudio.ca.NiceFielding2Words();
        yield return Timing.WaitForSeconds(0.09f);


        Quaternion startRotation = transform.rotation;

        // SetThrowParams must come first, because it sets isKeeperStump and directHit, which
        // SetBallThrowPosition and the turn below read.
        SetThrowParams();
        SetBallThrowPosition(rightHandTransform, ballT, WicketKeeperManager.wkm.directHit);

        float lerpTime = 0;
        // The turn runs until lerpTime passes 1 for an average ball or 0.81 for a fast one, with
        // lerpTime growing by rotateLerpmultiple per second. For a fast ball the turn is cut short
        // before Lerp reaches the target.
        float waitTimeOfRelease = isAvgVelo ? 1f : 0.81f;

        while (true)
        {
            lerpTime += Time.deltaTime * rotateLerpmultiple;

            // Without a direct hit he turns toward the keeper or the current bowler, whichever end
            // SetThrowParams chose. With one, the turn uses stumpToCompare, and pitch and roll are
            // zeroed so he stays upright.
            if (!WicketKeeperManager.wkm.directHit)
            {
                if (WicketKeeperManager.wkm.isKeeperStump)
                {
                    // These look rotations turn the fielder toward the keeper or bowler, matching
                    // the snap at the end.
                    transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(WicketKeeperManager.wkm.keperPosition.position - transform.position), lerpTime);
                }
                else
                {
                    transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(BowlerManager.bm.currentBowler.transform.position - transform.position), lerpTime);
                }
            }
            else
            {
                transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(transform.position - WicketKeeperManager.wkm.stumpToCompare.position), lerpTime);
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            }



            // On the last step he snaps to the exact final facing, whatever the Lerp reached.
            if (lerpTime > waitTimeOfRelease)
            {
                if (!WicketKeeperManager.wkm.directHit)
                {
                    if (WicketKeeperManager.wkm.isKeeperStump)
                    {
                        transform.rotation = Quaternion.LookRotation(WicketKeeperManager.wkm.keperPosition.position - transform.position);
                    }
                    else
                    {
                        transform.rotation = Quaternion.LookRotation(BowlerManager.bm.currentBowler.transform.position - transform.position);
                    }
                }
                else
                {
                    transform.rotation = Quaternion.LookRotation(WicketKeeperManager.wkm.stumpToCompare.position - transform.position);
                    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
                }
                break;
            }

            yield return Timing.WaitForOneFrame;
        }

        // After waitbeforeLeaveHand the ball is let go. Bowler2 and wicketkeeper4 with no run on
        // get the pick-only reset, matching the animation choice above; everyone else gets the
        // throwing reset, which is told whether the throw is a direct hit.
        yield return Timing.WaitForSeconds(waitbeforeLeaveHand);
        if ((playerRole == "Bowler2" || playerRole == "wicketkeeper4") && !BattingManager.bm.takingRun)
        {
            _resetBallInfoPickOnly(ballR, ballT, rightHandTransform);
        }
        else
        {
            _resetBallInfo(ballR, ballT, rightHandTransform, WicketKeeperManager.wkm.directHit);
        }
        isReachEarlyNormalPick = false;
    }

    /// <summary>
    /// Chooses the throw. isKeeperStump is set to whichever end is nearer the ball by squared
    /// distance, with a tie going to the keeper's end, and directHit says whether to aim at the
    /// stumps.
    /// </summary>
    void SetThrowParams()
    {
        if ((BallInformationHolder.ballInfo.transform.position - WicketKeeperManager.wkm.bowlerStumpHit.position).sqrMagnitude < (BallInformationHolder.ballInfo.transform.position - WicketKeeperManager.wkm.keeperStumpHit.position).sqrMagnitude)
        {
            WicketKeeperManager.wkm.isKeeperStump = false;
        }
        else
        {
            WicketKeeperManager.wkm.isKeeperStump = true;
        }

        // directHit can only be true with the batsmen running and the ball inside the inner
        // circle; comparing squared distances avoids a square root. Outside the circle it is
        // false. With directHitChance 0.3, about three picks in ten aim at the stumps.
        if (BattingManager.bm.takingRun)
        {
            if ((BallInformationHolder.ballInfo.transform.position - StdPositions.s.CenterField.position).sqrMagnitude <= (MlAppConfig.config.innerCircleRadiusForFielding * MlAppConfig.config.innerCircleRadiusForFielding))
            {
                WicketKeeperManager.wkm.directHit = UnityEngine.Random.Range(0, 1f) < MlAppConfig.config.directHitChance;

                // Bowler2 and wicketkeeper4 override the roll. Bowler2 goes for a direct hit only
                // when the bowler's end is nearer, and wicketkeeper4 only when the keeper's end
                // is.
                if (playerRole == "Bowler2")
                {
                    WicketKeeperManager.wkm.directHit = !WicketKeeperManager.wkm.isKeeperStump;
                }
                if (playerRole == "wicketkeeper4")
                {
                    WicketKeeperManager.wkm.directHit = WicketKeeperManager.wkm.isKeeperStump;
                }
            }
            else
            {
                WicketKeeperManager.wkm.directHit = false;
            }
        }
        else
        {
            // With no run on, Bowler2 always returns the ball to the keeper's end and no one aims
            // at the stumps.
            if (playerRole == "Bowler2")
            {
                WicketKeeperManager.wkm.isKeeperStump = true;
            }
            WicketKeeperManager.wkm.directHit = false;
        }

    }
    /// <summary>
    /// The underarm pick uses its own locals for ptlessThan, waitTimeToGrab and rotateLerpmultiple,
    /// which hide the class members of those names.
    /// </summary>
    IEnumerator<float> _reachEarlyUnderArmPick(bool isAvgVelo)
    {
        if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
        {
            animator.SetBool(AnHash.BL_field, true);
        }
        isReachEarlyNormalPick = true;
        Transform ballT = BallInformationHolder.ballInfo.transform;
        Rigidbody ballR = BallInformationHolder.ballInfo.rigidBody;
        float ptlessThan = .25f;
        float waitTimeToGrab = 0.31f;
        float rotateLerpmultiple = .5f;
        Vector3 deltaHandToRoot = new Vector3(0, 0, 0.317f);
        Vector3 interceptPoint = interceptionPointInfo.positionX0Z + (MyMath.setY(interceptionPointInfo.ballDirection, 0) * deltaHandToRoot.z);

        while (true)
        {
            Vector3 vel = MyMath.setY(ballR.velocity, 0);
            Vector3 ballPos = vel.magnitude > 0.1f ? MyMath.setY((ballT.position), 0) + vel * PickType.timeRequiredByReachEarlyNormalPickToPick : MyMath.setY((ballT.position), 0);
            Vector3 fielderPos = transform.position + transform.rotation * deltaHandToRoot;

            // Unlike _reachEarlyNormalPick, he holds the point only after the whole
            // fielderReachingTime has passed.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.fielderReachingTime)
            {
                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
            }
            else
            {
                transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01(BallInformationHolder.ballInfo.timeInFlightSinceHit / interceptionPointInfo.fielderReachingTime));
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((interceptPoint - transform.position)), Time.deltaTime * 10f);
            }

            // The pick starts 0.25 + 0.095 = 0.345 s before the ball arrives, the same as
            // PickType.underArmPick's pickAnimationDuration.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > (interceptionPointInfo.ballReachingTime - ptlessThan - 0.095f))
            {
                FieldManager.fm.nearFielderExists = true;
                if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
                {
                    if (!BattingManager.bm.takingRun)
                    {
                        BatsmanInputProcessor.bip.hideRunAndCancelRunButtons();
                    }
                }
                // onlySIngleRun is set whoever picks, but the run buttons are hidden only for
                // Bowler2 and wicketkeeper4 with no run on. Throwers get throw type 3.
                BatsmanInputProcessor.bip.onlySIngleRun = true;
                if ((playerRole == "Bowler2" || playerRole == "wicketkeeper4") && !BattingManager.bm.takingRun)
                {
                    animator.SetInteger(AnHash.Fld_PickType, 14);
                }
                else
                {
                    animator.SetInteger(AnHash.Fld_ThrowType, 3);
                }
                animator.SetTrigger(AnHash.Fld_pickBall);

                transform.position = interceptPoint;

                yield return Timing.WaitForOneFrame;
                break;
            }

            yield return Timing.WaitForOneFrame;
        }


        float timePassed = 0;
        while (true)
        {
            timePassed += Time.deltaTime;
            if (timePassed > waitTimeToGrab)
            {
                _setBallInfo(ballT, rightHandTransform);
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }

        CommentryAudio.ca.NiceFielding2Words();

        Quaternion startRotation = transform.rotation;
        Vector3 entireRootRotation = transform.eulerAngles;
        SetThrowParams();
        SetBallThrowPosition(rightHandTransform, ballT, WicketKeeperManager.wkm.directHit);

        float lerpTime = 0;

        while (true)
        {
            // At rotateLerpmultiple 0.5 the turn stops when lerpTime passes 0.35, about 0.7 s in,
            // with Lerp 35% of the way to the target.
            lerpTime += Time.deltaTime * rotateLerpmultiple;

            if (!WicketKeeperManager.wkm.directHit)
            {
                if (WicketKeeperManager.wkm.isKeeperStump)
                {
                    transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(WicketKeeperManager.wkm.keperPosition.position - transform.position), lerpTime);
                }
                else
                {
                    transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(BowlerManager.bm.currentBowler.transform.position - transform.position), lerpTime);
                }
            }
            else
            {
                if ((playerRole == "Bowler2" || playerRole == "wicketkeeper4") && BattingManager.bm.takingRun)
                {
                    Quaternion.Lerp(startRotation, Quaternion.LookRotation(WicketKeeperManager.wkm.stumpToCompare.position - transform.position), lerpTime);
                }
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            }


            if (lerpTime > 0.35f)
            {

                // In every case except the pick-only one he ends facing stumpToCompare, whatever
                // directHit is, while the pick-only case keeps the facing already reached. Pitch
                // and roll are zeroed either way.
                if ((playerRole == "Bowler2" || playerRole == "wicketkeeper4") && !BattingManager.bm.takingRun)
                {
                }
                else
                {
                    transform.rotation = Quaternion.LookRotation(WicketKeeperManager.wkm.stumpToCompare.position - transform.position);
                }
                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
                break;
            }
            yield return Timing.WaitForOneFrame;
        }


        // The ball is let go 0.1 s after the turn, and the reset chosen is logged as an error.
        yield return Timing.WaitForSeconds(0.1f);

        if ((playerRole == "Bowler2" || playerRole == "wicketkeeper4") && !BattingManager.bm.takingRun)
        {
            _resetBallInfoPickOnly(ballR, ballT, rightHandTransform);
            MyDebug._logError("_reachEarlyUnderArmPick\t\t_resetBallInfoPickOnly");
        }
        else
        {
            _resetBallInfo(ballR, ballT, rightHandTransform, WicketKeeperManager.wkm.directHit);
            MyDebug._logError("_reachEarlyUnderArmPick\t\t_resetBallInfo");
        }


        isReachEarlyNormalPick = false;
    }


    /// <summary>
    /// A pick with no throw: every role gets Fld_PickType 14 and the pick-only reset, and
    /// SetThrowParams is not called.
    /// </summary>
    IEnumerator<float> _reachEarlyPickOnly(bool isAvgVelo)
    {
        // A positive waitTimebeforeBeginingAction delays the whole pick, including setting the
        // flag.
        if (interceptionPointInfo.waitTimebeforeBeginingAction > 0f) yield return Timing.WaitForSeconds(interceptionPointInfo.waitTimebeforeBeginingAction);

        if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
        {
            animator.SetBool(AnHash.BL_field, true);
        }

        isReachEarlyNormalPick = true;
        Transform ballT = BallInformationHolder.ballInfo.transform;
        Rigidbody ballR = BallInformationHolder.ballInfo.rigidBody;
        float ptlessThan = 0.25f;
        float waitTimeToGrab = 0.31f;
        float rotateLerpmultiple = .5f;
        Vector3 deltaHandToRoot = new Vector3(0, 0, 0.317f);
        Vector3 interceptPoint = interceptionPointInfo.positionX0Z + (MyMath.setY(interceptionPointInfo.ballDirection, 0) * deltaHandToRoot.z);

        while (true)
        {
            Vector3 vel = MyMath.setY(ballR.velocity, 0);
            Vector3 ballPos = vel.magnitude > 0.1f ? MyMath.setY((ballT.position), 0) + vel * PickType.timeRequiredByReachEarlyNormalPickToPick : MyMath.setY((ballT.position), 0);
            Vector3 fielderPos = transform.position + transform.rotation * deltaHandToRoot;



            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.fielderReachingTime)
            {
                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
            }
            else
            {
                // The run's fraction counts from the end of that delay. With a 0.5 s wait,
                // fielderReachingTime 2.5 and 1.5 s in flight, (1.5 - 0.5) / (2.5 - 0.5) = 0.5, so
                // he is half way; before the wait ends, the clamp keeps him at the start.
                transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01((BallInformationHolder.ballInfo.timeInFlightSinceHit - interceptionPointInfo.waitTimebeforeBeginingAction) / (interceptionPointInfo.fielderReachingTime - interceptionPointInfo.waitTimebeforeBeginingAction)));
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((interceptPoint - transform.position)), Time.deltaTime * 10f);
            }



            // The lead here is the same 0.345 s, matching PickType.pickOnly's
            // pickAnimationDuration.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > (interceptionPointInfo.ballReachingTime - ptlessThan - 0.095f))
            {
                FieldManager.fm.nearFielderExists = true;
                animator.SetInteger(AnHash.Fld_PickType, 14);
                animator.SetTrigger(AnHash.Fld_pickBall);
                transform.position = interceptPoint;

                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }


        float timePassed = 0;
        while (true)
        {
            timePassed += Time.deltaTime;
            if (timePassed > waitTimeToGrab)
            {
                _setBallInfo(ballT, rightHandTransform);
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }

        CommentryAudio.ca.NiceFielding2Words();


        Quaternion startRotation = transform.rotation;

        float lerpTime = 0;

        // There is no turn here: lerpTime only counts to 0.35 (about 0.7 s at rate 0.5), and then
        // 0.3 s more passes before the pick-only reset.
        while (true)
        {
            lerpTime += Time.deltaTime * rotateLerpmultiple;

            if (lerpTime > 0.35f)
            {
                break;
            }

            yield return Timing.WaitForOneFrame;
        }
        yield return Timing.WaitForSeconds(0.3f);
        _resetBallInfoPickOnly(ballR, ballT, rightHandTransform);

        isReachEarlyNormalPick = false;
    }



    /// <summary>
    /// The inner pick starts its animation without snapping to the intercept point, and it chooses
    /// the throw before the ball is grabbed.
    /// </summary>
    IEnumerator<float> _reachEarlyInnerPick(bool isAvgVelo)
    {
        if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
        {
            animator.SetBool(AnHash.BL_field, true);
        }
        isReachEarlyNormalPick = true;
        Transform ballT = BallInformationHolder.ballInfo.transform;
        Rigidbody ballR = BallInformationHolder.ballInfo.rigidBody;
        float ptlessThan = .25f;
        float waitTimeToGrab = 0.32f;
        float rotateLerpmultiple = .5f;
        Vector3 deltaHandToRoot = new Vector3(0, 0, 0.317f);
        Vector3 interceptPoint = interceptionPointInfo.positionX0Z + (MyMath.setY(interceptionPointInfo.ballDirection, 0) * deltaHandToRoot.z);

        while (true)
        {
            Vector3 vel = MyMath.setY(ballR.velocity, 0);
            Vector3 ballPos = vel.magnitude > 0.1f ? MyMath.setY((ballT.position), 0) + vel * PickType.timeRequiredByReachEarlyNormalPickToPick : MyMath.setY((ballT.position), 0);
            Vector3 fielderPos = transform.position + transform.rotation * deltaHandToRoot;

            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > interceptionPointInfo.fielderReachingTime)
            {
                transform.position = interceptPoint;
                transform.LookAt(-interceptionPointInfo.ballDirection);
            }
            else
            {
                transform.position = Vector3.Lerp(interceptionPointInfo.fielderStartingPoint, interceptPoint, Mathf.Clamp01(BallInformationHolder.ballInfo.timeInFlightSinceHit / interceptionPointInfo.fielderReachingTime));
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation((interceptPoint - transform.position)), Time.deltaTime * 10f);
            }



            // The pick starts at the 0.345 s lead of PickType.innerPick, or earlier if the
            // distance test passes first.
            if (BallInformationHolder.ballInfo.timeInFlightSinceHit > (interceptionPointInfo.ballReachingTime - ptlessThan - 0.095f) || Vector3.Distance(ballT.position, fielderPos.normalized) < 0.2f)
            {
                FieldManager.fm.nearFielderExists = true;
                if (playerRole == "Bowler2" || playerRole == "wicketkeeper4")
                {
                    if (!BattingManager.bm.takingRun)
                    {
                        BatsmanInputProcessor.bip.hideRunAndCancelRunButtons();
                    }
                }
                BatsmanInputProcessor.bip.onlySIngleRun = true;
                if ((playerRole == "Bowler2" || playerRole == "wicketkeeper4") && !BattingManager.bm.takingRun)
                {
                    animator.SetInteger(AnHash.Fld_PickType, 14);
                }
                else
                {
                    BatsmanInputProcessor.bip.onlySIngleRun = true;
                    // Throwers get throw type 4 for an average ball and 7 for a fast one.
                    if (isAvgVelo)
                    {
                        animator.SetInteger(AnHash.Fld_ThrowType, 4);
                    }
                    else
                    {
                        animator.SetInteger(AnHash.Fld_ThrowType, 7);
                    }
                }
                animator.SetTrigger(AnHash.Fld_pickBall);

                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }
        // Here the throw is chosen and placed before the grab, while the other MEC picks do it
        // after.
        SetThrowParams();
        SetBallThrowPosition(rightHandTransform, ballT, WicketKeeperManager.wkm.directHit);
        float timePassed = 0;
        while (true)
        {
            timePassed += Time.deltaTime;
            if (timePassed > waitTimeToGrab)
            {
                _setBallInfo(ballT, rightHandTransform);
                yield return Timing.WaitForOneFrame;
                break;
            }
            yield return Timing.WaitForOneFrame;
        }

        CommentryAudio.ca.NiceFielding2Words();

        Quaternion startRotation = transform.rotation;

        float lerpTime = 0;
        // The turn runs until lerpTime passes waitTime 0.405, about 0.81 s at rate 0.5. Two
        // windows within it move him forward at a share of the class's fielderRunningSpeed.
        float deceletator = 0.65f;
        float waitTime = 0.405f;

        while (true)
        {
            lerpTime += Time.deltaTime * rotateLerpmultiple;

            if (!WicketKeeperManager.wkm.directHit)
            {
                if (WicketKeeperManager.wkm.isKeeperStump)
                {
                    transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(WicketKeeperManager.wkm.keperPosition.position - transform.position), lerpTime);
                }
                else
                {
                    transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(BowlerManager.bm.currentBowler.transform.position - transform.position), lerpTime);
                }
            }
            else
            {
                transform.rotation = Quaternion.Lerp(startRotation, Quaternion.LookRotation(WicketKeeperManager.wkm.stumpToCompare.position - transform.position), lerpTime);
            }

            //used to slide fielders
            if (lerpTime > 0.07f && lerpTime < 0.1f)
            {
                // In the first window (lerpTime 0.07 to 0.1, about 0.14 to 0.2 s) the speed share
                // is 1 - 0.65 × lerpTime / 0.2025; at lerpTime 0.08 that is about 0.74.
                transform.position += transform.forward * fielderRunningSpeed * Time.deltaTime * (1 - (deceletator * lerpTime / (waitTime * 0.5f)));
            }
            if (lerpTime > 0.25f && lerpTime < .38f)
            {
                // In the second window (lerpTime 0.25 to 0.38, about 0.5 to 0.76 s) the share is
                // 0.75 × lerpTime; at lerpTime 0.3 that is 0.225 of running speed.
                transform.position += transform.forward * fielderRunningSpeed * Time.deltaTime * lerpTime * 0.75f;
            }
            if (lerpTime > waitTime)
            {
                break;
            }
            yield return Timing.WaitForOneFrame;
        }

        // The ball is let go as soon as the turn ends, with no further wait.
        if ((playerRole == "Bowler2" || playerRole == "wicketkeeper4") && !BattingManager.bm.takingRun)
        {
            _resetBallInfoPickOnly(ballR, ballT, rightHandTransform);
        }
        else
        {
            _resetBallInfo(ballR, ballT, rightHandTransform, WicketKeeperManager.wkm.directHit);
        }
        isReachEarlyNormalPick = false;


    }
}
