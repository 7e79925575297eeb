/*
 * Chooses the computer bowler's next delivery (a bounce point on the pitch, a speed and a spin or
 * swing value) and passes it to the bounce marker, the bowling UI and the ball. GenerateNextBall
 * first fixes the release point and the two wide markers for the batsman's handedness.
 * MyMath.ChoiceRandom then picks among five horizontal cases, which set the min and max band, and
 * among four length cases, which run a generator that reads that band.
 * ChangeCasesForDynamicSwitchCase fills the cases' percent fields from the bowler's pitching
 * chances or from the difficulty table. getNextBall later copies the stored bounce point, speed
 * and spin into the ball and adds any pending no-ball flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class BowlingAI : MonoBehaviour
{
    /// <summary>
    /// When true, or when there is no current bowler, the case weights come from the difficulty
    /// settings instead of the bowler's own pitching chances.
    /// </summary>
    public bool bowlingChanceGlobal=false;
    /// <summary>
    /// Marker moved to each chosen bounce point; getNextBall reads its position back as the ball's
    /// bounce target. Awake takes it from BounceAt.bt, so that object must exist first.
    /// </summary>
    public Transform bounceAt;

    public float bounceFactor = 0f;
    /// <summary>
    /// Upper bound for random speeds and the no-ball threshold in getNextBall;
    /// updateSpeedLimitsBasedOnCurrentBowler overwrites it per bowler.
    /// </summary>
    public float fastestBallSpeed = 40f;
    public float slowestBallSpeed = 20f;
    /// <summary>
    /// DrawDebugLines indexes entries 0 to 10, so eleven lines are needed when debug lines are on.
    /// </summary>
    public List<LineRenderer> lines = new List<LineRenderer>();
   
   public float textingFloat=0.8f;

    BallChar bc;
    /// <summary>
    /// Weight that pulls a new speed toward the last ball's speed in SpeedSelector: 0 ignores the
    /// last ball and 1 repeats it.
    /// </summary>
    float consistency = 0.2f;
    /// <summary>
    /// Blends SpeedSelector's easing control points: 0 gives 0.33 and 0.66, and 1 gives 0.5 and
    /// 0.75.
    /// </summary>
    float distribution = 1f;

    [Header("Labels")]
    public string ballTypeSelected;
    /// <summary>
    /// Single instance, set in Awake and used through this field both by other classes and inside
    /// this class.
    /// </summary>
    public static BowlingAI bAI;

    /// <summary>
    /// Horizontal band as lerp fractions from wideBoundary (0) to legWideBoundary (1). The chosen h
    /// case sets it and every generator reads it.
    /// </summary>
    float min, max;
    Player currentBowler;

    /// <summary>
    /// Length cases; each records its name in ballTypeSelected and runs one generator.
    /// </summary>
    public MyMath.Case c1, c2, c3, c4;
    /// <summary>
    /// Horizontal line cases; each only sets min and max.
    /// </summary>
    public MyMath.Case h1, h2, h3, h4, h5;

    /// <summary>
    /// Outputs of the last generator; the bowling UI shows them and getNextBall copies them into
    /// the ball.
    /// </summary>
    public float spinSwingValue;
    public float ballSpeed;

    /// <summary>
    /// Per-ball geometry set in GenerateNextBall. bowledFrom is the release point on the ground,
    /// and targetPoint is the chosen bounce point.
    /// </summary>
    Vector3 wicketBoundary, wideBoundary, legWideBoundary, bowledFrom, targetPoint;

    /// <summary>
    /// One-shot no-ball flag; ForceNoBall sets it and getNextBall clears it once applied.
    /// </summary>
    public bool SetNoBall;

    /// <summary>
    /// Point on the wide line that Full and Good deliveries aim at after bouncing. It is kept as a
    /// field so OnDrawGizmos can show it.
    /// </summary>
    Vector3 final;

    public void Awake()
    {
        bAI = this;
        bounceAt = BounceAt.bt.transform;
        consistency = 0.2f;
        distribution = 1f;
    }

    void Start()
    {
        // The whole debug line group is switched on through the first line's parent.
        if (TestingManager.instance.DebugLinesBowlingAI)
        {
            lines[0].transform.parent.gameObject.SetActive(true);
        }

        CreateCasesForDynamicSwitchCase();
    }

    /// <summary>
    /// Builds the nine cases with zero weight; ChangeCasesForDynamicSwitchCase fills in the
    /// weights.
    /// </summary>
    void CreateCasesForDynamicSwitchCase()
    {
        h1 = new MyMath.Case(0f, delegate ()
        {

            min = HorizontalPitchPositions.Off1Min;
            max = HorizontalPitchPositions.Off1Max;
        });
        h2 = new MyMath.Case(0f, delegate ()
        {
            min = HorizontalPitchPositions.Off2Min;
            max = HorizontalPitchPositions.Off2Max;

        });
        h3 = new MyMath.Case(0f, delegate ()
        {
            min = HorizontalPitchPositions.Mid1Min;
            max = HorizontalPitchPositions.Mid1Max;

        });
        h4 = new MyMath.Case(0f, delegate ()
        {
            min = HorizontalPitchPositions.Mid2Min;
            max = HorizontalPitchPositions.Mid2Max;

        });
        h5 = new MyMath.Case(0f, delegate ()
        {
            min = HorizontalPitchPositions.Leg1Min;
            max = HorizontalPitchPositions.Leg1Max;
        });

        c1 = new MyMath.Case(0f, delegate ()
        {
            ballTypeSelected = "York";
            GenerateYork();
        });
        c2 = new MyMath.Case(0f, delegate ()
        {
            ballTypeSelected = "Short";
            GenerateShort();
        });
        c3 = new MyMath.Case(0f, delegate ()
        {
            ballTypeSelected = "Full";
            GenerateFull();
        });
        c4 = new MyMath.Case(0f, delegate ()
        {
            ballTypeSelected = "Good";
            GenerateGood();
        });
    }

    /// <summary>
    /// Refreshes the case weights for the current bowler. Without it the cases keep their last
    /// weights, which are zero just after creation.
    /// </summary>
    public void ChangeCasesForDynamicSwitchCase()
    {
        currentBowler = Match.mmd.opponentTeam.currentBowler;

        // Rebuilds the cases if this runs before Start has created them.
        if(h1==null ||h2 == null || h3 == null || h4 == null || h5 == null || c1 == null || c2 == null || c3 == null || c4 == null)
        {
           CreateCasesForDynamicSwitchCase();
        }
        if (!bowlingChanceGlobal && currentBowler!=null)
        {
            h1.percent = currentBowler.info.ability.playerPitching.off1PitchingChance;
            h2.percent = currentBowler.info.ability.playerPitching.off2PitchingChance;
            h3.percent = currentBowler.info.ability.playerPitching.mid1PitchingChance;
            h4.percent = currentBowler.info.ability.playerPitching.mid2PitchingChance;
            h5.percent = currentBowler.info.ability.playerPitching.leg1PitchingChance;

            c1.percent = currentBowler.info.ability.playerPitching.yorkPitchingChance;
            c2.percent = currentBowler.info.ability.playerPitching.shortPitchingChance;
            c3.percent = currentBowler.info.ability.playerPitching.fullPitchingChance;
            c4.percent = currentBowler.info.ability.playerPitching.goodPitchingChance;
        }
        else
        {
            h1.percent = Match.mmd.gameMode.difficultyD.AI_chance_Off1;
            h2.percent = Match.mmd.gameMode.difficultyD.AI_chance_Off2;
            h3.percent = Match.mmd.gameMode.difficultyD.AI_chance_Mid1;
            h4.percent = Match.mmd.gameMode.difficultyD.AI_chance_Mid2;
            h5.percent = Match.mmd.gameMode.difficultyD.AI_chance_Leg1;

            c1.percent = Match.mmd.gameMode.difficultyD.AI_chance_York;
            c2.percent = Match.mmd.gameMode.difficultyD.AI_chance_Short;
            c3.percent = Match.mmd.gameMode.difficultyD.AI_chance_Full;
            c4.percent = Match.mmd.gameMode.difficultyD.AI_chance_Good;
        }
    }

    void DrawDebugLines()
    {
        lines[0].SetPosition(0, bowledFrom);
        lines[0].SetPosition(1, Vector3.Lerp(wideBoundary, legWideBoundary, HorizontalPitchPositions.Off1Min));

        lines[1].SetPosition(0, bowledFrom);
        lines[1].SetPosition(1, Vector3.Lerp(wideBoundary, legWideBoundary, HorizontalPitchPositions.Off2Min));

        lines[2].SetPosition(0, bowledFrom);
        lines[2].SetPosition(1, Vector3.Lerp(wideBoundary, legWideBoundary, HorizontalPitchPositions.Mid1Min));

        lines[3].SetPosition(0, bowledFrom);
        lines[3].SetPosition(1, Vector3.Lerp(wideBoundary, legWideBoundary, HorizontalPitchPositions.Mid2Min));

        lines[4].SetPosition(0, bowledFrom);
        lines[4].SetPosition(1, Vector3.Lerp(wideBoundary, legWideBoundary, HorizontalPitchPositions.Leg1Min));

        lines[5].SetPosition(0, bowledFrom);
        lines[5].SetPosition(1, Vector3.Lerp(wideBoundary, legWideBoundary, HorizontalPitchPositions.Leg1Max));


        lines[6].SetPosition(0, Vector3.Lerp(wideBoundary - new Vector3(0, 0, 20f), wideBoundary, VerticalPitchDivisions.ShortMin));
        lines[6].SetPosition(1, Vector3.Lerp(legWideBoundary - new Vector3(0, 0, 20f), legWideBoundary, VerticalPitchDivisions.ShortMin));

        lines[7].SetPosition(0, Vector3.Lerp(wideBoundary - new Vector3(0, 0, 20f), wideBoundary, VerticalPitchDivisions.GoodMin));
        lines[7].SetPosition(1, Vector3.Lerp(legWideBoundary - new Vector3(0, 0, 20f), legWideBoundary, VerticalPitchDivisions.GoodMin));

        lines[8].SetPosition(0, Vector3.Lerp(wideBoundary - new Vector3(0, 0, 20f), wideBoundary, VerticalPitchDivisions.FullMin));
        lines[8].SetPosition(1, Vector3.Lerp(legWideBoundary - new Vector3(0, 0, 20f), legWideBoundary, VerticalPitchDivisions.FullMin));

        lines[9].SetPosition(0, Vector3.Lerp(wideBoundary - new Vector3(0, 0, 20f), wideBoundary, VerticalPitchDivisions.YorkMin));
        lines[9].SetPosition(1, Vector3.Lerp(legWideBoundary - new Vector3(0, 0, 20f), legWideBoundary, VerticalPitchDivisions.YorkMin));

        lines[10].SetPosition(0, Vector3.Lerp(wideBoundary - new Vector3(0, 0, 20f), wideBoundary, VerticalPitchDivisions.YorkMax));
        lines[10].SetPosition(1, Vector3.Lerp(legWideBoundary - new Vector3(0, 0, 20f), legWideBoundary, VerticalPitchDivisions.YorkMax));


    }

    /// <summary>
    /// Sets up one delivery. Outside first-time loading, getNextBall depends on the bc, bounce
    /// marker, ballSpeed and spinSwingValue left here.
    /// </summary>
    public void GenerateNextBall()
    {

        	Stadium.instance.resetWalls();
     
        bc = Match.mmd.currentInnings.overManager.getNewBall();
        wicketBoundary = StdPositions.s.battingWicket.position+Vector3.right*0.25f* (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? 1 : -1) * (Prefences.p.IsFTUE?-1.2f:1f)*(Match.mmd.gameMode.mode == Mode.TEST?1.6f:1f);
        // Handedness decides which side marker is fraction 0 and which is fraction 1, so the same
        // band fractions mirror for left-handers.
        wideBoundary = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? StdPositions.s.widePositionLeft.position : StdPositions.s.widePositionRight.position;
        legWideBoundary = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? StdPositions.s.widePositionRight.position : StdPositions.s.widePositionLeft.position;

        bowledFrom = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
        // Flattened to y = 0 so that lerps from it give points on the ground.
        bowledFrom = new Vector3(bowledFrom.x, 0, bowledFrom.z);


        if (TestingManager.instance.DebugLinesBowlingAI)
        {
            DrawDebugLines();
        }

        // In the tutorial, or with the AI disabled, the picks are skipped and a short ball is
        // always bowled, using whatever min and max were last set.
        if(Prefences.p.IsFTUE || MlAppConfig.config.disableBowlingAI)
        {
            GenerateShort();
        }
        else
        {

            // The horizontal pick comes first because its case only sets min and max, which the
            // length generator run by the second pick reads.
            MyMath.ChoiceRandom(h1, h2, h3, h4, h5);
            MyMath.ChoiceRandom(c1, c2, c3, c4);
        }




        bounceAt.position = targetPoint;

        BowlingUser.bUI.setBowlingUITo(bounceAt.position, ballSpeed, spinSwingValue);
    }

    /// <summary>
    /// Lerps across the wide line within the band, then from the release point toward that point by
    /// a Short fraction. Length is therefore a fraction of the release-to-wide-line distance.
    /// </summary>
    public void GenerateShort()
    {

        targetPoint = Vector3.Lerp(wideBoundary, legWideBoundary, Random.Range(min, max));

        targetPoint = Vector3.Lerp(bowledFrom, targetPoint, Random.Range(VerticalPitchDivisions.ShortMin, VerticalPitchDivisions.ShortMax));

        targetPoint = new Vector3(targetPoint.x, 0, targetPoint.z);
        PlayerAbility ability = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;

        spinSwingValue = Random.Range(ability.minTurn * 5f, ability.maxTurn * 5f);
        // Reshapes the turn but keeps its sign. A raw 3 becomes (3 + 2) * 3 / 35 ≈ 0.43 and -3
        // becomes -0.43, while a raw 1 shrinks to about 0.086.
        spinSwingValue = (Mathf.Abs(spinSwingValue) + 2f) * spinSwingValue / 35f;
        spinSwingValue *= Prefences.p.IsFTUE ? 0.1f : 1f;
        // Unlike the other generators, this speed is uniform over the whole range, with no pull
        // toward the last ball.
        ballSpeed = Random.Range(slowestBallSpeed, fastestBallSpeed);

        // Tutorial overrides pick a scripted bounce point by how many balls the current over
        // already holds, all at speed 30. The first ball's point depends on handedness, and only
        // the second carries spin (-0.4).
        if (Prefences.p.IsFTUE)
        {
            int _ballsBalledInThisOver = Match.mmd.currentInnings.overManager.currentOver.balls.Count;

            if (_ballsBalledInThisOver == 0)
            {
                targetPoint = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? new Vector3(-0.4f, 0, 4.5f) : new Vector3(0.15f, 0, 4.5f);
                spinSwingValue = 0;
                ballSpeed = 30;
            }
            else if (_ballsBalledInThisOver == 1)
            {
                targetPoint = new Vector3(0f, 0, 4.5f);
                spinSwingValue = -0.4f;
                ballSpeed = 30;
            }
            else
            {
                targetPoint = new Vector3(-0.2f, 0, 4.5f);
                spinSwingValue = 0;
                ballSpeed = 30;
            }
            return;
        }
    }

    /// <summary>
    /// Makes the next ball a no-ball: its speed is 1 to 5 above the fastest, and the flag tells
    /// getNextBall to mark it.
    /// </summary>
    public void ForceNoBall()
    {
        ballSpeed = bAI.fastestBallSpeed + Random.Range(1f, 5f);
        SetNoBall = true;
    }

    public BallChar getNextBall()
    {
        // During the first load outside save mode, this forces the fast right action, runs
        // firstload and fetches a new ball, which is always typed SWING.
        if (PreLoadMethodsAndTextures.isFirstTimeLoading && !SaveMode.instance.isUserPlayingSaveMode)
        {
            BowlingAction.currentAction = BowlingAction.fastRight;

            Match.mmd.firstload();

            bc = Match.mmd.currentInnings.overManager.getNewBall();

            Vector3 releasePos = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
            BallType ballt = BallType.SWING;
            bc.setBallChar(releasePos, bounceAt.position, ballt, spinSwingValue, ballSpeed, 0.66f);

        }
        else
        {

            Vector3 releasePos = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
            BallType ballt = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.isFastBowler ? BallType.FAST : BallType.SWING;
            bc.setBallChar(releasePos, bounceAt.position, ballt, spinSwingValue, ballSpeed, 0.66f);
        }

        if (SetNoBall)
        {
            bc.isNoBall = true;
            SetNoBall = false;
        }

        // Any speed at or above fastestBallSpeed also marks a no-ball, including a speed clamped
        // to exactly that value.
        if (ballSpeed >= bAI.fastestBallSpeed)
            bc.isNoBall = true;
        return bc;
    }

    /// <summary>
    /// Clamps the bowler's max and min speeds into 10..40 before storing them as the random bounds;
    /// a maxBowlingSpeed of 45 becomes 40.
    /// </summary>
    public void updateSpeedLimitsBasedOnCurrentBowler()
    {
        PlayerAbility ability = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;

        MyDebug._log($"Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability {Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability.maxBowlingSpeed}");

        BowlingAI.bAI.fastestBallSpeed = Mathf.Clamp(ability.maxBowlingSpeed, 10f, 40f);
        BowlingAI.bAI.slowestBallSpeed = Mathf.Clamp(ability.minBowlingspeed, 10f, 40f);
        MyDebug._log($"BowlingAI.bAI.fastestBallSpeed- {fastestBallSpeed}");
    }

    /// <summary>
    /// Picks an aim point on the wide line and bounces a Full fraction of the way there. Spin then
    /// comes from the angle between the release-to-bounce and bounce-to-aim directions.
    /// </summary>
    public void GenerateFull()
    {
        final = Vector3.Lerp(wideBoundary, legWideBoundary, UnityEngine.Random.Range(min, max));

        targetPoint = Vector3.Lerp(bowledFrom, final, UnityEngine.Random.Range(VerticalPitchDivisions.FullMin, VerticalPitchDivisions.FullMax));
        targetPoint = new Vector3(targetPoint.x, 0, targetPoint.z);
        ballSpeed = SpeedSelector(slowestBallSpeed, fastestBallSpeed);

        Vector3 a = (final - targetPoint).normalized;
        Vector3 b = (targetPoint - bowledFrom).normalized;

        float rot = Vector3.Angle(b, a);

        MyDebug._log("rottt : ", rot);

        // The sign comes from which way the path turns at the bounce, read from the vertical part
        // of the cross product.
        float sign = Vector3.Dot(Vector3.Cross(a, b), Vector3.up) > 0 ? -1 : 1;



        PlayerAbility ability = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;

        MyDebug._log("Sign: ", sign);
        MyDebug._log("isSpinBowler:", ability.isSpinBowler);

        float factor = (ability.isSpinBowler ? Stadium.instance.conditions.pitchType.spinFactor : Stadium.instance.conditions.pitchType.swingFactor);

        // Dividing by the pitch's spin or swing factor mirrors GenerateGood, which multiplies by
        // the same factor before turning spin into a rotation.
        spinSwingValue = BallPath.angleToSpinSwing(rot * sign) / factor;
        MyDebug._log("spinSwingValue : ", spinSwingValue);
    }

    /// <summary>
    /// Editor-only markers for the last computed release, bounce and aim points.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 0.1f);
        Gizmos.DrawCube(targetPoint, Vector3.one * 0.05f);
        Gizmos.DrawCube(final, Vector3.one * 0.05f);
        Gizmos.DrawCube(bowledFrom, Vector3.one * 0.05f);
        Gizmos.DrawLine(bowledFrom, targetPoint);
        Gizmos.DrawLine(targetPoint, final);
    }

    /// <summary>
    /// Places the bounce like the short ball but with York fractions. The spin is the raw turn
    /// range without reshaping, and the speed comes from SpeedSelector.
    /// </summary>
    public void GenerateYork()
    {

        targetPoint = Vector3.Lerp(wideBoundary, legWideBoundary, UnityEngine.Random.Range(min, max));

        targetPoint = Vector3.Lerp(bowledFrom, targetPoint, UnityEngine.Random.Range(VerticalPitchDivisions.YorkMin, VerticalPitchDivisions.YorkMax));
        targetPoint = new Vector3(targetPoint.x, 0, targetPoint.z);

        PlayerAbility ability = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;

        spinSwingValue = Random.Range(ability.minTurn * 5f, ability.maxTurn * 5f);
        ballSpeed = SpeedSelector(slowestBallSpeed, fastestBallSpeed);

    }

    /// <summary>
    /// Starts from a random spin, then moves the bounce point so that the ball, turning by that
    /// spin at the bounce, still reaches the aim point on the wide line.
    /// </summary>
    public void GenerateGood()
    {
        final = Vector3.Lerp(wideBoundary, legWideBoundary, UnityEngine.Random.Range(min, max));

        PlayerAbility ability = Match.mmd.currentInnings.bowlingTeam.currentBowler.info.ability;

        spinSwingValue = Random.Range(ability.minTurn * 5f, ability.maxTurn * 5f);

        float factor = (ability.isSpinBowler ? Stadium.instance.conditions.pitchType.spinFactor : Stadium.instance.conditions.pitchType.swingFactor);

        Quaternion eulaAngle = BallPath.spinSwingToRotation(spinSwingValue * factor);
        float rot = eulaAngle.eulerAngles.y;
        // Wraps the yaw into -180..180 and keeps only its size; correcter restores the side below.
        if (rot > 180) rot -= 360; rot = Mathf.Abs(rot);

        targetPoint = Vector3.Lerp(bowledFrom, final, UnityEngine.Random.Range(VerticalPitchDivisions.GoodMin, VerticalPitchDivisions.GoodMax));
        targetPoint = new Vector3(targetPoint.x, 0, targetPoint.z);

        Vector3 a = final - bowledFrom;
        Vector3 b = targetPoint - bowledFrom;

        MyDebug._log("eulaAngle.y", eulaAngle.eulerAngles.y);
        MyDebug._log("rot ", rot);
        MyDebug._log("b.mag", b.magnitude);
        MyDebug._log(", a.mag ", a.magnitude);

        // Law of sines in the triangle of release, bounce and aim points. The angle at the bounce
        // is 180 - rot, |b| and |a| are the release-to-bounce and release-to-aim sides, and the
        // asin gives the angle at the aim point. Rotating about the release point leaves |b|
        // unchanged.
        float angle = Mathf.Asin(Mathf.Sin(Mathf.Deg2Rad * (180 - rot)) * b.magnitude / a.magnitude);

        MyDebug._log("angle:", angle);
        MyDebug._log("angle:", angle * Mathf.Rad2Deg);
        // The angle at the release point is rot minus the aim-point angle. With rot 10° and
        // |b|/|a| 0.5, asin(sin 170° × 0.5) ≈ 4.98°, so the bounce point turns about 5.02°.
        angle = -Mathf.Rad2Deg * angle + rot;


        MyDebug._log("angle:", angle);


        // The rotation side follows the direction in which the spin rotation turns the forward
        // vector.
        float correcter = Vector3.Dot(Vector3.Cross(eulaAngle * Vector3.forward, Vector3.forward), Vector3.up) > 0 ? 1 : -1;

        // Rotates the bounce point about the release point in the ground plane; y stays 0 because
        // both points are flattened.
        targetPoint = Quaternion.AngleAxis(correcter * angle, Vector3.up) * (targetPoint - bowledFrom) + bowledFrom;
        ballSpeed = SpeedSelector(slowestBallSpeed, fastestBallSpeed);
        MyDebug._log("spinSwingValue : ", spinSwingValue);
    }

    /// <summary>
    /// Picks a speed around the range midpoint: an eased offset scaled by half the range, given a
    /// random sign, then pulled toward the last ball's speed by consistency and clamped. For range
    /// 20..40, an offset of 6 with a minus sign gives 24, and a last ball at 36 turns it into
    /// lerp(24, 36, 0.2) = 26.4.
    /// </summary>
    public float SpeedSelector(float minSpeed, float maxSpeed)
    {
        float value = MyMath.customEasing(0, (maxSpeed - minSpeed) / 2f, UnityEngine.Random.Range(0f, 1f), 0, Mathf.Lerp(0.33f, 0.5f, distribution), Mathf.Lerp(0.66f, 0.75f, distribution), 1) * MyMath.RandomSign() + (maxSpeed + minSpeed) / 2f;
        BallChar lastBall = Match.mmd.currentInnings.overManager.lastBall;
        // With no last ball, the value is blended with itself and stays unchanged.
        float currentSpeed = lastBall != null ? lastBall.speed : value;
        value = Mathf.Lerp(value, currentSpeed, consistency);
        value = Mathf.Clamp(value, minSpeed, maxSpeed);
        return value;
    }

    public float SelectSpinSwing(float minSpin, float maxSpin, float speed)
    {
        BallPath.getBallTimeAtZ(10f);
        return 0f;
    }
}
