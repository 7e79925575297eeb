using UnityEngine;

/// <summary>
/// The fielding side's field: the arrangements (children of this object), who stands where, and,
/// when the ball is hit, which fielder gets to it first, where and when, and how he takes it.
/// </summary>
public class FieldManager : MonoBehaviour
{
	public static FieldManager fm;

	public FieldArrangement[] fieldArrangements;
	public int activeIndex;

	/// <summary>
	/// The fielder sent after the ball; null while no fielder is chasing.
	/// </summary>
	[System.NonSerialized]
	public Player closestP;

	/// <summary>
	/// Where closestP meets the ball (on the ground); Vector3.down when no fielder can reach it.
	/// </summary>
	public Vector3 fielderInterceptPos = Vector3.down;

	/// <summary>
	/// True when closestP meets the ball before its first bounce, so it can be caught.
	/// </summary>
	public bool canBeCatched;

	public bool nearFielderExists;

	public float fielderRunningSpeed = 7f;
	public float fielderReactionTime = 0.25f;
	/// <summary>
	/// Highest ball a fielder can take standing; a diving fielder reaches diveReach further.
	/// </summary>
	public float maxCatchHeight = 2.4f;
	public float diveReach = 2f;
	public float boundaryRadius = 65f;
	/// <summary>
	/// A ball met at less than this ground speed (m/s) is an average one, faster is a fast one.
	/// </summary>
	public float avgBallSpeed = 15f;
	/// <summary>
	/// Within this distance of the stumps the ball is picked and thrown under-arm.
	/// </summary>
	public float nearStumpsDistance = 12f;

	// The ball after the hit: gravity, what a bounce keeps, and the slowing of a rolling ball.
	public float gravity = 9.81f;
	public float bounceRestitution = 0.45f;
	public float bounceSpeedRetention = 0.7f;
	public float rollingDeceleration = 2.5f;

	const float searchStep = 0.02f;
	const float searchTime = 15f;

	/// <summary>
	/// The setter takes the arrangement's index; one not in fieldArrangements leaves activeIndex as
	/// it was.
	/// </summary>
	public FieldArrangement currentArrangement
	{
		get { return fieldArrangements[activeIndex]; }
		set
		{
			for (int i = 0; i < fieldArrangements.Length; i++)
			{
				if (fieldArrangements[i] == value)
				{
					activeIndex = i;
					return;
				}
			}
		}
	}

	/// <summary>
	/// The field starts with the plan chosen in the menu (Match.mmd.currentFeildArrangement).
	/// </summary>
	void Awake()
	{
		fm = this;
		if (Match.mmd)
			activeIndex = Match.mmd.currentFeildArrangement;
		if (fieldArrangements == null || fieldArrangements.Length == 0)
			fieldArrangements = GetComponentsInChildren<FieldArrangement>(true);
	}

	/// <summary>
	/// Gives the fielding side its roles: the bowler and the keeper theirs, and the others, in
	/// order, the arrangement's places as fielders. The arrangement becomes the current one.
	/// </summary>
	public void assignFielderPositions(Player[] players, FieldArrangement arrangement)
	{
		currentArrangement = arrangement;
		FieldPosition[] places = arrangement.fieldPositions;
		for (int i = 0; i < places.Length; i++)
			places[i].player = null;
		Player bowler = null, keeper = null;
		if (Match.mmd != null && Match.mmd.currentInnings != null)
		{
			bowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
			keeper = Match.mmd.currentInnings.bowlingTeam.wicketKeeper;
		}
		int k = 0;
		for (int i = 0; i < players.Length; i++)
		{
			Player p = players[i];
			if (p == null)
				continue;
			if (p == bowler)
			{
				setRole(p, "Bowler2");
				continue;
			}
			if (p == keeper)
			{
				setRole(p, "wicketkeeper4");
				continue;
			}
			// Without an innings to name them, the bowler and keeper are known by their roles.
			if (k >= places.Length || (bowler == null && keeper == null && (p.playerRole == "Bowler2" || p.playerRole == "wicketkeeper4")))
				continue;
			places[k].player = p;
			p.fieldPosition = places[k];
			setRole(p, "fielder3");
			k++;
		}
	}

	private static void setRole(Player p, string role)
	{
		if (p.playerRole == role)
			return;
		p.playerRole = role;
		p.assignAnimatorRole(role);
	}

	public void moveToFieldingPositionsInstantly()
	{
		FieldPosition[] places = currentArrangement.fieldPositions;
		for (int i = 0; i < places.Length; i++)
		{
			if (places[i].player != null)
				places[i].player.goToFieldingPositionInstantly();
		}
	}

	/// <summary>
	/// Follows the innings: the hit sends a fielder; a new ball clears the chase and puts the field
	/// back in its places.
	/// </summary>
	public void changeStateTo(string inningStates)
	{
		if (inningStates == "ballHitTravelling_5")
		{
			fieldTheBall();
		}
		else if (inningStates == "beginState_0")
		{
			makeFielderIdle();
			nearFielderExists = false;
			moveToFieldingPositionsInstantly();
		}
	}

	/// <summary>
	/// Sends a fielder after the ball just hit: its flight from the hit (ballPath), or else its
	/// position and velocity now.
	/// </summary>
	public void fieldTheBall()
	{
		BallInformationHolder ball = BallInformationHolder.ballInfo;
		if (ball.ballPath != null && ball.ballPath.velocity != Vector3.zero)
			fieldTheBall(ball.ballPath.startPosition, ball.ballPath.velocity);
		else
			fieldTheBall(ball.transform.position, ball.rigidBody.velocity);
	}

	/// <summary>
	/// Finds, among the fielders, the bowler and the keeper, the one who meets the ball earliest,
	/// fills his interceptionPointInfo and sends him. No one is sent when the ball reaches the
	/// boundary first.
	/// </summary>
	public void fieldTheBall(Vector3 ballPosition, Vector3 ballVelocity)
	{
		closestP = null;
		fielderInterceptPos = Vector3.down;
		canBeCatched = false;
		nearFielderExists = false;

		Player best = null;
		Player.InterceptionPointInfo bestInfo = null;
		bool bestCatch = false, bestDive = false;
		foreach (Player p in candidates())
		{
			Player.InterceptionPointInfo info;
			bool isCatch, isDive;
			if (!findInterception(p.transform.position, ballPosition, ballVelocity, out info, out isCatch, out isDive))
				continue;
			if (best == null || info.ballReachingTime < bestInfo.ballReachingTime
				|| (info.ballReachingTime == bestInfo.ballReachingTime && info.fielderReachingTime < bestInfo.fielderReachingTime))
			{
				best = p;
				bestInfo = info;
				bestCatch = isCatch;
				bestDive = isDive;
			}
		}
		if (best == null)
			return;

		closestP = best;
		best.interceptionPointInfo = bestInfo;
		fielderInterceptPos = bestInfo.positionX0Z;
		canBeCatched = bestCatch;

		bool pickOnly = (best.playerRole == "Bowler2" || best.playerRole == "wicketkeeper4") && !BattingManager.bm.takingRun;
		bool innerCircle = MyMath.setY(bestInfo.positionX0Z - StdPositions.s.CenterField.position, 0f).magnitude <= MlAppConfig.config.innerCircleRadiusForFielding;
		bool nearStumps = Mathf.Min(Vector3.Distance(bestInfo.positionX0Z, MyMath.setY(WicketKeeperManager.wkm.keeperStumpHit.position, 0f)),
			Vector3.Distance(bestInfo.positionX0Z, MyMath.setY(WicketKeeperManager.wkm.bowlerStumpHit.position, 0f))) < nearStumpsDistance;
		Vector3 ballVel;
		Vector3 ballPos;
		bool beforeBounce;
		predictBall(ballPosition, ballVelocity, bestInfo.ballReachingTime, out ballPos, out ballVel, out beforeBounce);
		bool isAvgVelo = MyMath.setY(ballVel, 0f).magnitude < avgBallSpeed;
		best.fieldTheBall(bestCatch, catchAnimationNumber(bestInfo.position.y, bestDive), isAvgVelo, pickOnly, innerCircle, nearStumps);
	}

	/// <summary>
	/// The catch animation for a ball taken at this height: 4 grounded, 2 at the chest, 3 the
	/// plain two-hand catch, 1 one hand above the head, 5 a dive.
	/// </summary>
	public int catchAnimationNumber(float height, bool isDive)
	{
		if (isDive)
			return 5;
		if (height < 0.5f)
			return 4;
		if (height < 1.2f)
			return 2;
		if (height < 1.9f)
			return 3;
		return 1;
	}

	/// <summary>
	/// The earliest point of the ball's path that a fielder starting at fielderPosition reaches in
	/// time (after his reaction time, running at fielderRunningSpeed), with the ball low enough to
	/// take. A ball met before its first bounce is a catch; when he can reach none of the flight
	/// running, a dive (diveReach further) may still catch it, and otherwise he fields it after the
	/// bounce. False when the ball crosses the boundary first.
	/// </summary>
	public bool findInterception(Vector3 fielderPosition, Vector3 ballPosition, Vector3 ballVelocity, out Player.InterceptionPointInfo info, out bool isCatch, out bool isDive)
	{
		isDive = false;
		bool found = scanPath(fielderPosition, ballPosition, ballVelocity, false, out info, out isCatch);
		if (found && isCatch)
			return true;
		Player.InterceptionPointInfo diveInfo;
		bool diveCatch;
		if (scanPath(fielderPosition, ballPosition, ballVelocity, true, out diveInfo, out diveCatch) && diveCatch)
		{
			info = diveInfo;
			isCatch = true;
			isDive = true;
			return true;
		}
		return found;
	}

	/// <summary>
	/// Walks the predicted path in searchStep steps for the first point the fielder reaches in
	/// time; with dive, only the flight before the first bounce, reached within diveReach.
	/// </summary>
	private bool scanPath(Vector3 fielderPosition, Vector3 ballPosition, Vector3 ballVelocity, bool dive, out Player.InterceptionPointInfo info, out bool isCatch)
	{
		info = null;
		isCatch = false;
		Vector3 start = MyMath.setY(fielderPosition, 0f);
		float reach = dive ? diveReach : 0f;
		for (float t = searchStep; t <= searchTime; t += searchStep)
		{
			Vector3 pos, vel;
			bool beforeBounce;
			predictBall(ballPosition, ballVelocity, t, out pos, out vel, out beforeBounce);
			if (dive && !beforeBounce)
				return false;
			Vector3 ground = MyMath.setY(pos, 0f);
			if (ground.magnitude > boundaryRadius)
				return false;
			if (pos.y > maxCatchHeight)
				continue;
			float distance = Vector3.Distance(start, ground);
			float run = Mathf.Max(0f, distance - reach);
			float runTime = fielderReactionTime + run / fielderRunningSpeed;
			if (runTime > t)
			{
				if (!dive && vel.sqrMagnitude < 0.0001f && pos.y <= 0f)
				{
					// The ball has stopped: the fielder meets it where it lies, when he gets there.
					t = runTime;
				}
				else
				{
					continue;
				}
			}
			info = new Player.InterceptionPointInfo();
			info.position = pos;
			info.positionX0Z = ground;
			Vector3 flatVel = MyMath.setY(vel, 0f);
			if (flatVel.sqrMagnitude < 0.0001f)
				flatVel = MyMath.setY(ballVelocity, 0f);
			info.ballDirection = flatVel.sqrMagnitude > 0f ? flatVel.normalized : Vector3.forward;
			Vector3 toBall = ground - start;
			info.fielderDirection = toBall.sqrMagnitude > 0.0001f ? toBall.normalized : -info.ballDirection;
			info.fielderStartingPoint = fielderPosition;
			info.ballReachingTime = t;
			info.waitTimebeforeBeginingAction = fielderReactionTime;
			info.fielderReachingTime = Mathf.Min(t, runTime);
			isCatch = beforeBounce && pos.y > 0f;
			return true;
		}
		return false;
	}

	/// <summary>
	/// The ball t seconds after leaving position with velocity: a flight under gravity, bounces
	/// that keep bounceRestitution of the upward speed and bounceSpeedRetention of the ground
	/// speed, then a roll slowing at rollingDeceleration until it stops. beforeFirstBounce tells
	/// whether it has not yet touched the ground.
	/// </summary>
	public void predictBall(Vector3 position, Vector3 velocity, float t, out Vector3 pos, out Vector3 vel, out bool beforeFirstBounce)
	{
		pos = position;
		vel = velocity;
		beforeFirstBounce = true;
		if (pos.y < 0f)
			pos.y = 0f;
		float remaining = t;
		for (int bounce = 0; bounce < 20 && remaining > 0f; bounce++)
		{
			if (pos.y <= 0f && vel.y <= 0.5f)
				break;
			float landing = (vel.y + Mathf.Sqrt(vel.y * vel.y + 2f * gravity * pos.y)) / gravity;
			if (remaining < landing)
			{
				pos += vel * remaining;
				pos.y -= 0.5f * gravity * remaining * remaining;
				vel.y -= gravity * remaining;
				return;
			}
			pos += MyMath.setY(vel, 0f) * landing;
			pos.y = 0f;
			float down = vel.y - gravity * landing;
			vel = MyMath.setY(vel, 0f) * bounceSpeedRetention;
			vel.y = -down * bounceRestitution;
			remaining -= landing;
			beforeFirstBounce = false;
		}
		// Rolling.
		pos.y = 0f;
		vel.y = 0f;
		float speed = vel.magnitude;
		if (speed <= 0f || remaining <= 0f)
			return;
		beforeFirstBounce = false;
		Vector3 dir = vel / speed;
		float roll = Mathf.Min(remaining, speed / rollingDeceleration);
		pos += dir * (speed * roll - 0.5f * rollingDeceleration * roll * roll);
		vel = dir * (speed - rollingDeceleration * roll);
	}

	/// <summary>
	/// Stops the chase: every fielder stands where he is and no one is sent any more.
	/// </summary>
	public void makeFielderIdle()
	{
		foreach (Player p in candidates())
		{
			if (p.playerRole == "fielder3")
			{
				p.stopFielding();
				p.animator.SetFloat(AnHash.speed, 0f);
			}
		}
		if (closestP != null)
			closestP.stopFielding();
		closestP = null;
		fielderInterceptPos = Vector3.down;
		canBeCatched = false;
	}

	public void makeAllFieldersClap()
	{
		FieldPosition[] places = currentArrangement.fieldPositions;
		for (int i = 0; i < places.Length; i++)
		{
			if (places[i].player != null)
				places[i].player.animator.SetTrigger(AnHash.BL_Celebration);
		}
	}

	/// <summary>
	/// The fielders of the current arrangement, then the bowler and the keeper.
	/// </summary>
	private System.Collections.Generic.List<Player> candidates()
	{
		var list = new System.Collections.Generic.List<Player>();
		if (fieldArrangements != null && fieldArrangements.Length > 0)
		{
			FieldPosition[] places = currentArrangement.fieldPositions;
			for (int i = 0; i < places.Length; i++)
			{
				if (places[i].player != null)
					list.Add(places[i].player);
			}
		}
		if (Match.mmd != null && Match.mmd.currentInnings != null)
		{
			Player bowler = Match.mmd.currentInnings.bowlingTeam.currentBowler;
			Player keeper = Match.mmd.currentInnings.bowlingTeam.wicketKeeper;
			if (bowler != null && !list.Contains(bowler))
				list.Add(bowler);
			if (keeper != null && !list.Contains(keeper))
				list.Add(keeper);
		}
		return list;
	}
}
