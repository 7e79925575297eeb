using UnityEngine;

/// <summary>
/// Delivers each ball and predicts its path. The path is a parabola from the release point to the
/// bounce point, a second parabola from the bounce (turned by the spin or swing, and rebounding
/// with the ball's bounciness) until the ball lands again, then a roll along the ground. The
/// ball's speed is its speed over the ground, the same on every part.
/// </summary>
public class BallDeliverer : MonoBehaviour
{
	public static BallDeliverer bd;

	public const float gravity = 9.81f;
	// Stump and ball sizes, for Hawk-Eye: 22.86 cm across the stumps, 71.1 cm high, 3.6 cm ball radius.
	public const float stumpHalfWidth = 0.1143f;
	public const float stumpHeight = 0.711f;
	public const float ballRadius = 0.036f;

	/// <summary>
	/// Where the predicted path crosses the batting wicket's z.
	/// </summary>
	public Transform finalBallPosition;

	/// <summary>
	/// The bounciness a predicted path uses before the ball is bowled (the one BowlingAI gives
	/// every ball).
	/// </summary>
	public float defaultBounciness = 0.66f;

	[Header("Current path")]
	public Parabola beforeBounce;
	public Parabola afterBounce;
	public Straight rolling;

	void Awake()
	{
		bd = this;
		if (finalBallPosition == null)
		{
			finalBallPosition = new GameObject("finalBallPosition").transform;
		}
	}

	#region Path arithmetic

	/// <summary>
	/// Builds the path of a ball released at releasePosition that lands at bouncePosition at the
	/// given speed over the ground, turns by spinSwing * pitchFactor at the bounce and keeps
	/// bounciness of its downward speed as upward speed.
	/// </summary>
	public void MakeCalculations(Vector3 releasePosition, Vector3 bouncePosition, float speed, float spinSwing, float pitchFactor, float bounciness)
	{
		bouncePosition.y = 0f;
		Vector3 ground = bouncePosition - releasePosition;
		ground.y = 0f;
		float timeToBounce = ground.magnitude / speed;
		// Falls from the release height to the ground in timeToBounce: y0 + vy t - g t^2 / 2 = 0.
		float verticalAtRelease = (0.5f * gravity * timeToBounce * timeToBounce - releasePosition.y) / timeToBounce;
		beforeBounce = new Parabola(releasePosition, bouncePosition, timeToBounce, speed, verticalAtRelease);

		Vector3 directionAfterBounce = BallPath.spinSwingToRotation(spinSwing * pitchFactor) * beforeBounce.direction;
		float verticalAtBounce = verticalAtRelease - gravity * timeToBounce;
		float verticalAfterBounce = -verticalAtBounce * bounciness;
		float timeToLand = Mathf.Max(2f * verticalAfterBounce / gravity, 0.01f);
		Vector3 landing = bouncePosition + directionAfterBounce * speed * timeToLand;
		afterBounce = new Parabola(bouncePosition, landing, timeToLand, speed, verticalAfterBounce);

		rolling = new Straight(landing, landing + directionAfterBounce * speed, 1f, speed);

		finalBallPosition.position = ballPositionAtZ(StdPositions.s.battingWicket.position.z);
	}

	static Vector3 positionOn(Trajectory trajectory, float t)
	{
		Vector3 p = trajectory.beginPos + trajectory.direction * trajectory.beginVelocity * t;
		if (trajectory is Parabola)
		{
			p.y = trajectory.beginPos.y + trajectory.verticalVelocity * t - 0.5f * gravity * t * t;
		}
		return p;
	}

	/// <summary>
	/// Where the ball is t seconds after release.
	/// </summary>
	public Vector3 ballPositionAtTime(float t)
	{
		if (t < beforeBounce.duration)
		{
			return positionOn(beforeBounce, t);
		}
		t -= beforeBounce.duration;
		if (t < afterBounce.duration)
		{
			return positionOn(afterBounce, t);
		}
		return positionOn(rolling, t - afterBounce.duration);
	}

	/// <summary>
	/// Seconds after release at which the ball reaches z (negative for a z behind the release).
	/// </summary>
	float timeAtZ(float z)
	{
		if (z <= beforeBounce.endPosition.z)
		{
			return (z - beforeBounce.beginPos.z) / (beforeBounce.direction.z * beforeBounce.beginVelocity);
		}
		if (z <= afterBounce.endPosition.z)
		{
			return beforeBounce.duration + (z - afterBounce.beginPos.z) / (afterBounce.direction.z * afterBounce.beginVelocity);
		}
		return beforeBounce.duration + afterBounce.duration + (z - rolling.beginPos.z) / (rolling.direction.z * rolling.beginVelocity);
	}

	/// <summary>
	/// Where the ball is when it reaches z.
	/// </summary>
	public Vector3 ballPositionAtZ(float z)
	{
		return ballPositionAtTime(timeAtZ(z));
	}

	public float timeToReachZfromBalledPosition(float z)
	{
		return timeAtZ(z);
	}

	/// <summary>
	/// Seconds the ball takes to go from z1 to z2.
	/// </summary>
	public float timeToReachZ2fromZ1(float z2, float z1)
	{
		return timeAtZ(z2) - timeAtZ(z1);
	}

	public float timeToReachBouncePos()
	{
		return beforeBounce.duration;
	}

	public float timeToReachFinalPositionFromBouncePosition()
	{
		return timeAtZ(finalBallPosition.position.z) - beforeBounce.duration;
	}

	/// <summary>
	/// The pitch's factor for the bowler's kind: spin for spinners, swing for everyone else.
	/// </summary>
	public static float pitchFactor(Player bowler)
	{
		if (Stadium.instance == null || Stadium.instance.conditions == null || Stadium.instance.conditions.pitchType == null)
		{
			return 1f;
		}
		bool spinner = bowler != null && bowler.info.ability.isSpinBowler;
		return spinner ? Stadium.instance.conditions.pitchType.spinFactor : Stadium.instance.conditions.pitchType.swingFactor;
	}

	/// <summary>
	/// Rebuilds the path of a bowled ball and judges it for Hawk-Eye: whether it would have hit the
	/// stumps and whether it pitched in line with them.
	/// </summary>
	public void MakeHawkEyeCalculations(BallChar bc)
	{
		// A ball not yet recorded has no bowler on it: it is the current bowler's.
		Player bowler = bc.bowler != null ? bc.bowler : BowlerManager.bm.currentBowler;
		MakeCalculations(bc.releasePosition, bc.bouncePosition, bc.speed, bc.spinSwing, pitchFactor(bowler), bc.bounciness);

		Vector3 wicket = StdPositions.s.battingWicket.position;
		Vector3 atWicket = ballPositionAtZ(wicket.z);
		BallInformationHolder.ballInfo.isBallHitOnStump = Mathf.Abs(atWicket.x - wicket.x) <= stumpHalfWidth + ballRadius && atWicket.y <= stumpHeight + ballRadius;
		BallInformationHolder.ballInfo.isBallBounceInPitchLine = Mathf.Abs(bc.bouncePosition.x - wicket.x) <= stumpHalfWidth + ballRadius;
	}

	#endregion

	#region Delivery

	/// <summary>
	/// Called every frame of the run-up: predicts the path of the ball as it is chosen now, so the
	/// bounce marker, the batsman and the keeper can read it before release.
	/// </summary>
	public void beforeDeliverBall()
	{
		Vector3 releasePosition = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
		MakeCalculations(releasePosition, BounceAt.bt.transform.position, BowlingAI.bAI.ballSpeed, BowlingAI.bAI.spinSwingValue, pitchFactor(BowlerManager.bm.currentBowler), defaultBounciness);
	}

	/// <summary>
	/// Releases the ball: applies the user's special ball, takes the ball from BowlingAI, builds its
	/// path and sets it moving.
	/// </summary>
	public void deliverBall()
	{
		if (!Match.mmd.currentInnings.isAIBowling && BowlingUser.bUI.hasPressedSpecialShot)
		{
			applySpecialBall(BowlingUser.bUI.sbp);
			BowlingUser.bUI.hasPressedSpecialShot = false;
		}

		BallChar bc = BowlingAI.bAI.getNextBall();
		BallInformationHolder.ballInfo.ballchar = bc;
		MakeCalculations(bc.releasePosition, bc.bouncePosition, bc.speed, bc.spinSwing, pitchFactor(BowlerManager.bm.currentBowler), bc.bounciness);
		BallInformationHolder.ballInfo.startMovingOnBallPath();
		MyDebug._log(string.Format("Ball delivered: speed {0}, bounce {1}, spin/swing {2}, no-ball {3}", bc.speed, bc.bouncePosition, bc.spinSwing, bc.isNoBall));
	}

	/// <summary>
	/// A yorker is pitched at yorker length on the chosen line; googly, doosra, carrom ball and
	/// reverse swing turn the other way; a flipper goes straight on.
	/// </summary>
	public void applySpecialBall(SpecialBallProperty sbp)
	{
		BowlingAI ai = BowlingAI.bAI;
		switch (sbp)
		{
			case SpecialBallProperty.yorker:
				Vector3 release = BowlingAction.currentAction.getReleasePosition(BowlerManager.bm.bowlingSide);
				release.y = 0f;
				Vector3 bounce = BounceAt.bt.transform.position;
				bounce.y = 0f;
				// The line point where the chosen line reaches the batting crease.
				float toCrease = (StdPositions.s.battingCrease.position.z - release.z) / (bounce.z - release.z);
				Vector3 linePoint = release + (bounce - release) * toCrease;
				BounceAt.bt.transform.position = Vector3.Lerp(release, linePoint, Random.Range(VerticalPitchDivisions.YorkMin, VerticalPitchDivisions.YorkMax));
				break;
			case SpecialBallProperty.googly:
			case SpecialBallProperty.doosra:
			case SpecialBallProperty.carrom:
			case SpecialBallProperty.reverseSwing:
				ai.spinSwingValue = -ai.spinSwingValue;
				break;
			case SpecialBallProperty.flipper:
				ai.spinSwingValue = 0f;
				break;
		}
		MyDebug._log("Special ball: " + sbp);
	}

	#endregion
}
