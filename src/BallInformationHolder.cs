using System.Collections.Generic;
using MEC;
using UnityEngine;

/// <summary>
/// The live ball: the delivery it carries (ballchar), its body, and what has happened to it on
/// this ball (snicked, hit the batsman, in a fielder's hand …). While moveUsingBallPath is set it
/// follows BallDeliverer's predicted path.
/// </summary>
public class BallInformationHolder : MonoBehaviour
{
	public static BallInformationHolder ballInfo;

	public BallChar ballchar;

	public Transform myTransform;
	public Rigidbody rigidBody;
	public Renderer ballRenderer;

	/// <summary>
	/// The flight of the ball after it was struck.
	/// </summary>
	public BallPath ballPath;

	public bool moveUsingBallPath;
	public float timeSinceDelivery;
	public float timeInFlightSinceHit;
	public float actualSpeed;

	/// <summary>
	/// Where the ball was when the batsman swiped (or the AI decided its shot).
	/// </summary>
	public Vector3 ballPositionWhenSwiped;

	public bool Snick;
	public bool isBallHitOnBatsmanBody;
	public bool isBallHitOnStump;
	public bool isBallBounceInPitchLine;
	public bool isBallInFielderHand;
	// Set while a fielder holds the ball; not a reference the scene gives.
	[System.NonSerialized]
	public Player fielderWhoHasBallInHand;
	public bool isBallShodow = true;
	public Vector3 hotspotEnablePoint;
	public float forceMagnitude;

	/// <summary>
	/// Seconds a throw takes over a distance in metres.
	/// </summary>
	public AnimationCurve timeReqVsDistanceOfThrow = new AnimationCurve(new Keyframe(0f, 0.3f), new Keyframe(90f, 3.5f));

	public Transform tempBallParentForTween;

	void Awake()
	{
		ballInfo = this;
		myTransform = transform;
		rigidBody = GetComponent<Rigidbody>();
		ballRenderer = GetComponent<Renderer>();
		ballPath = new BallPath(transform.position, Vector3.zero);
	}

	void Update()
	{
		if (moveUsingBallPath)
		{
			timeSinceDelivery += Time.deltaTime;
			Vector3 position = BallDeliverer.bd.ballPositionAtTime(timeSinceDelivery);
			if (Time.deltaTime > 0f)
			{
				actualSpeed = (position - myTransform.position).magnitude / Time.deltaTime;
			}
			myTransform.position = position;
		}
		if (ballchar != null && ballchar.isStruckByBat)
		{
			timeInFlightSinceHit += Time.deltaTime;
			if (!rigidBody.isKinematic && myTransform.parent == null)
			{
				flyAfterHit();
			}
		}
	}

	/// <summary>
	/// The struck ball, free of any hand, follows its flight from the hit (FieldManager's bounces and
	/// roll). Its first landing is its bounce; crossing the rope is a four if it bounced, else a six,
	/// and the ball is dead.
	/// </summary>
	void flyAfterHit()
	{
		Vector3 position, velocity;
		bool beforeBounce;
		FieldManager.fm.predictBall(ballPath.startPosition, ballPath.velocity, timeInFlightSinceHit, out position, out velocity, out beforeBounce);
		myTransform.position = position;
		rigidBody.velocity = velocity;
		if (!beforeBounce && !ballchar.hasBounced)
		{
			ballchar.hasBounced = true;
			ballchar.numberOfTimesBounced = 1;
			ballchar.bouncePosAfterHit = position;
		}
		if (!ballchar.reachedBoundary && (position - StdPositions.s.CenterField.position).magnitude > FieldManager.fm.boundaryRadius)
		{
			ballchar.reachedBoundary = true;
			ballchar.runScore = ballchar.hasBounced ? 4 : 6;
			resetRigidBall();
			Match.mmd.currentInnings.changeState_BallHittedTravelling_Umpire();
		}
	}

	/// <summary>
	/// The bat's trigger: the striker's bat meets the ball still on its delivery path.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		BatFace bat = other.GetComponent<BatFace>();
		if (bat != null && isLive() && bat == Match.mmd.currentInnings.battingTeam.currentBatsman.bf)
		{
			bat.meetBall(this, other.bounds.ClosestPoint(myTransform.position));
		}
	}

	/// <summary>
	/// The striker's pads or body, or the stumps at his end, in the way of the ball on its delivery
	/// path. A ball off the pad or body goes on to the keeper for the umpire's leg-before decision;
	/// the stumps it would have hit after that are Hawk-Eye's to judge.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (!isLive())
		{
			return;
		}
		Player striker = Match.mmd.currentInnings.battingTeam.currentBatsman;
		if (collision.collider == striker.playerCollider)
		{
			isBallHitOnBatsmanBody = true;
			ballchar.isHitByLeg = true;
			hotspotEnablePoint = collision.contacts[0].point;
			RecordManager.Instance.legHitTime = RecordManager.Instance.clipTime;
			MyDebug._log("Ball hit the batsman at " + hotspotEnablePoint);
		}
		else if (collision.gameObject == WicketCollider.wcl.wickets.gameObject && !isBallHitOnBatsmanBody)
		{
			WicketCollider.wcl.ballHitStumps(ballchar);
		}
	}

	/// <summary>
	/// The delivery is on its way from the bowler and nothing has met it yet.
	/// </summary>
	bool isLive()
	{
		return moveUsingBallPath && ballchar != null && !ballchar.isStruckByBat
			&& Match.mmd.currentInnings.inningStates == InningStates.ballDelivered;
	}

	/// <summary>
	/// The ball's velocity on its delivery path now.
	/// </summary>
	public Vector3 deliveryVelocity()
	{
		const float dt = 0.01f;
		return (BallDeliverer.bd.ballPositionAtTime(timeSinceDelivery + dt) - BallDeliverer.bd.ballPositionAtTime(timeSinceDelivery)) / dt;
	}

	/// <summary>
	/// Struck by the bat at point: the ball leaves its delivery path for a flight with this velocity.
	/// </summary>
	public void hitByBat(Vector3 point, Vector3 velocity, bool edge)
	{
		ballchar.isStruckByBat = true;
		Snick = edge;
		hotspotEnablePoint = point;
		forceMagnitude = velocity.magnitude;
		myTransform.position = point;
		ballPath = new BallPath(point, velocity);
		timeInFlightSinceHit = 0f;
		setAsFreeFlowingRigidBody();
		rigidBody.velocity = velocity;
		MyDebug._log(string.Format("Ball struck{0} at {1}, velocity {2}", edge ? " (edge)" : "", point, velocity));
	}

	/// <summary>
	/// Starts the ball on its path from the release point; called by BallDeliverer.deliverBall.
	/// </summary>
	public void startMovingOnBallPath()
	{
		clearBallFlags();
		myTransform.parent = null;
		resetRigidBall();
		timeSinceDelivery = 0f;
		actualSpeed = ballchar.speed;
		myTransform.position = BallDeliverer.bd.ballPositionAtTime(0f);
		moveUsingBallPath = true;
	}

	void clearBallFlags()
	{
		timeInFlightSinceHit = 0f;
		Snick = false;
		isBallHitOnBatsmanBody = false;
		isBallHitOnStump = false;
		isBallBounceInPitchLine = false;
		isBallInFielderHand = false;
		fielderWhoHasBallInHand = null;
		forceMagnitude = 0f;
	}

	/// <summary>
	/// The ground point under the ball.
	/// </summary>
	public Vector3 posOnGround
	{
		get
		{
			Vector3 p = myTransform.position;
			p.y = 0f;
			return p;
		}
	}

	/// <summary>
	/// True when the swipe came while the ball was inside the window the power level allows.
	/// </summary>
	public bool isBallSwipedInAllowedRange()
	{
		return ballPositionWhenSwiped.z >= PowerMeter.pm.swipeAllowedMin() && ballPositionWhenSwiped.z <= PowerMeter.pm.swipeAllowedMax();
	}

	/// <summary>
	/// Degrees between straight back down the ground (toward the bowler) and the ball's direction
	/// after the hit; positive toward +x.
	/// </summary>
	public float GetAngleAfterHit()
	{
		Vector3 direction = rigidBody.velocity;
		direction.y = 0f;
		if (direction.sqrMagnitude < 0.0001f)
		{
			direction = posOnGround - StdPositions.s.battingCrease.position;
			direction.y = 0f;
		}
		return Vector3.SignedAngle(Vector3.back, direction, Vector3.up);
	}

	/// <summary>
	/// Stops the ball and holds it still (no gravity, no velocity).
	/// </summary>
	public void resetRigidBall()
	{
		rigidBody.velocity = Vector3.zero;
		rigidBody.angularVelocity = Vector3.zero;
		rigidBody.useGravity = false;
		rigidBody.isKinematic = true;
	}

	/// <summary>
	/// Takes the ball off its path and leaves it to the physics body.
	/// </summary>
	public void setAsFreeFlowingRigidBody()
	{
		moveUsingBallPath = false;
		myTransform.parent = null;
		rigidBody.isKinematic = false;
		rigidBody.useGravity = true;
	}

	/// <summary>
	/// Lets the ball roll free, slowed by the given drag.
	/// </summary>
	public void SetFreeRolling(float drag)
	{
		setAsFreeFlowingRigidBody();
		rigidBody.drag = drag;
	}

	/// <summary>
	/// Ends the delivery for the ball: off its path, out of any hand, still, and back with the
	/// bowler. What met it stays known for the umpire and the replay until the next delivery.
	/// </summary>
	public void ResetPosition()
	{
		moveUsingBallPath = false;
		myTransform.parent = null;
		resetRigidBall();
		rigidBody.drag = 0f;
		isBallInFielderHand = false;
		fielderWhoHasBallInHand = null;
		myTransform.position = StdPositions.s.demoPositionForBowler.position;
	}

	/// <summary>
	/// Keeps the ball still in the hand it was given to, for as long as it stays there.
	/// </summary>
	public IEnumerator<float> KeepBall()
	{
		Transform hand = myTransform.parent;
		Vector3 inHand = myTransform.localPosition;
		resetRigidBall();
		while (hand != null && myTransform.parent == hand)
		{
			myTransform.localPosition = inHand;
			yield return Timing.WaitForOneFrame;
		}
	}
}
