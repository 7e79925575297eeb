using UnityEngine;

/// <summary>
/// The umpire at the bowler's end: his stance through the ball, the leg-before decision and the
/// signals, the reviews (DRS) of the side that asks for one, whether the match is decided before
/// the next innings, and the saving of the match between innings.
/// </summary>
public class Umpire : MonoBehaviour
{
	public static Umpire ump;

	public Animator animator;

	/// <summary>
	/// The reviews. Each innings starts with the match's drsReviewCount for the user's side.
	/// </summary>
	[System.Serializable]
	public class DRS
	{
		public int reviewsLeftUser;
		/// <summary>
		/// The umpire's own call on the ball under review: true when he gave it out.
		/// </summary>
		public bool isOutByUmpire;
		/// <summary>
		/// A review taken and not yet decided by the third umpire.
		/// </summary>
		public bool reviewPending;
		public bool isOutAfterReview;

		/// <summary>
		/// Whether the user's side is the one that may ask: the batting side against an out, the
		/// bowling side against a not out.
		/// </summary>
		public bool isUserReview()
		{
			return isOutByUmpire ? !Match.mmd.currentInnings.isAIBatting : !Match.mmd.currentInnings.isAIBowling;
		}

		/// <summary>
		/// Uses up one review; the decision goes to the third umpire.
		/// </summary>
		public void takeReview()
		{
			if (reviewsLeftUser > 0)
				reviewsLeftUser--;
			reviewPending = true;
		}

		/// <summary>
		/// The side lets the call stand; no review is used.
		/// </summary>
		public void skipReview()
		{
			reviewPending = false;
		}
	}

	public DRS drs = new DRS();

	/// <summary>
	/// Set when the side asked for the review (Yes on the DRS panel); the review replay runs while
	/// it is on.
	/// </summary>
	public bool isDRSEnable;

	/// <summary>
	/// On while a leg-before or review replay plays; a tap does not cut it short then.
	/// </summary>
	public bool isLbwOrDrs;

	private Innings reviewsInnings;
	private Vector3 positionBeforeMovingOutOfStadium;
	private Quaternion orientationBeforeMovingOutOfStadium;

	void Awake()
	{
		ump = this;
	}

	void Update()
	{
		if (Match.mmd == null || Match.mmd.currentInnings == null || Match.mmd.powers == null)
			return;
		// Each innings starts with the match's reviews.
		if (reviewsInnings != Match.mmd.currentInnings)
		{
			reviewsInnings = Match.mmd.currentInnings;
			drs.reviewsLeftUser = Match.mmd.powers.drsReviewCount;
			drs.reviewPending = false;
		}
	}

	/// <summary>
	/// Ready (crouched) while the ball is being bowled and on its way, idle otherwise.
	/// </summary>
	public void makeUmpireIdleOrReady()
	{
		string state = Match.mmd.currentInnings.inningStates;
		animator.SetBool(AnHash.Ready, state == "bowlerRuning_2" || state == "balldelivered_3");
	}

	public void activateUmpireCam()
	{
		CamManager.cm.activateCutSceneCam(CamManager.cm.umpireCam.gameObject);
	}

	/// <summary>
	/// The umpire draws the screen: the decision goes to the third umpire.
	/// </summary>
	public void drsUmpireRefThirdUmpireAnimation()
	{
		animator.SetTrigger(AnHash.isDRS);
	}

	/// <summary>
	/// Leg before wicket: the ball hit the batsman, not the bat, pitched in line and would have hit
	/// the stumps, off a fair delivery. An out is given at once; the side that may ask for a review
	/// is then offered one (the batsman's review cut scene against an out, the bowling side's
	/// against a not out) while it has reviews left or may earn one.
	/// </summary>
	public bool giveLbwDecision()
	{
		BallInformationHolder ball = BallInformationHolder.ballInfo;
		BallChar bc = ball.ballchar;
		bool hitPad = ball.isBallHitOnBatsmanBody && !bc.isStruckByBat;
		drs.isOutByUmpire = hitPad && ball.isBallHitOnStump && ball.isBallBounceInPitchLine && !bc.isNoBall;
		drs.reviewPending = false;
		isDRSEnable = false;
		if (drs.isOutByUmpire)
		{
			bc.isWicket = true;
			bc.outType = OUT_TYPE.LBW;
			Match.mmd.currentInnings.battingTeam.currentBatsman.setOut(bc);
		}
		if (hitPad && drs.isUserReview() && (drs.reviewsLeftUser > 0 || Match.mmd.powers.enableRVreviews))
		{
			CutSceneManager.csm.addCutScene(drs.isOutByUmpire ? (CutScene)DRSBatsmanCutscene.instance : DRSBowlingCutscene.instance);
		}
		return drs.isOutByUmpire;
	}

	/// <summary>
	/// The third umpire's decision on a review taken: once per review, an out that the replay shows
	/// not out is undone, and a not out it shows out is given.
	/// </summary>
	public void applyReviewDecision(bool isOut)
	{
		if (!drs.reviewPending)
			return;
		drs.reviewPending = false;
		drs.isOutAfterReview = isOut;
		if (isOut == drs.isOutByUmpire)
			return;
		BallChar bc = BallInformationHolder.ballInfo.ballchar;
		Player batsman = Match.mmd.currentInnings.battingTeam.currentBatsman;
		if (isOut)
		{
			bc.isWicket = true;
			bc.outType = OUT_TYPE.LBW;
			batsman.setOut(bc);
		}
		else
		{
			bc.isWicket = false;
			bc.outType = OUT_TYPE.NULL;
			batsman.isOut = false;
		}
	}

	/// <summary>
	/// The signal for the ball just played: out, six, four, no-ball or wide.
	/// </summary>
	public void signalDecision(BallChar bc, float duration)
	{
		if (bc.isWicket)
			UmpireDecisionPops.instance.popOUT(duration);
		else if (bc.isSix)
			UmpireDecisionPops.instance.popSIX(duration);
		else if (bc.isFour)
			UmpireDecisionPops.instance.popFOUR(duration);
		else if (bc.isNoBall)
			UmpireDecisionPops.instance.popNOBALL(duration);
		else if (bc.isWideBall)
			UmpireDecisionPops.instance.popWIDE(duration);
	}

	public void moveUmpireOutOfStadium()
	{
		positionBeforeMovingOutOfStadium = transform.position;
		orientationBeforeMovingOutOfStadium = transform.rotation;
		transform.position = new Vector3(1000, 1000, 1000);
	}

	public void returnUmpireToStadium()
	{
		transform.position = positionBeforeMovingOutOfStadium;
		transform.rotation = orientationBeforeMovingOutOfStadium;
	}

	/// <summary>
	/// True when the finished innings has decided a Test match: after the third innings the side
	/// that has batted twice still trails the other side's one innings (a win by an innings).
	/// Otherwise the next innings is played.
	/// </summary>
	public bool checkIfMatchSummary(Innings finishedInnings)
	{
		if (finishedInnings.inningIndex != 2)
			return false;
		Team twice = finishedInnings.battingTeam;
		int runsOfTwice = 0, runsOfOther = 0;
		for (int i = 0; i <= 2; i++)
		{
			Innings inn = Match.mmd.allInnings[i];
			if (inn == null)
				continue;
			if (inn.battingTeam == twice)
				runsOfTwice += inn.overManager.totalRuns;
			else
				runsOfOther += inn.overManager.totalRuns;
		}
		return runsOfTwice < runsOfOther;
	}

	/// <summary>
	/// Saves the match as it stands, so it can be resumed.
	/// </summary>
	public void Serialise()
	{
		SaveMode.instance.saveMatch();
	}
}
