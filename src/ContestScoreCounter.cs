/*
 * Keeps the in-game contest score for the selected campaign and tracks whether it has beaten the
 * stored best. It also fades the counter's CanvasGroup in or out with the innings state. Init must
 * run first: it reads the best score once and turns on the fading in LateUpdate. UpdateScore runs
 * per ball and picks a scoring rule by campaign ID. It then raises the best score, writes it back
 * to the contest's user stats and refreshes the ScoreCounterUI. SetState flips the revealing flag
 * that LateUpdate reads each frame.
 */
using UnityEngine;
using UnityEngine.UI;

//----------------------------------
// In-Game Score Counter Component
//----------------------------------

public class ContestScoreCounter : MonoBehaviour {
	//------------
	// Variables
	//------------

	public static ContestScoreCounter instance;

	[SerializeField]
	private ScoreCounterUI CounterUI;

	[SerializeField]
	private CanvasGroup myGroup;

	/// <summary>
	/// Guards Init, so a second call keeps the running score and the best-score flag.
	/// </summary>
	private bool init;

	// Score Counter
	private int score;
	private int bestScore;
	private bool newBestScore;

	private bool revealing;
	private bool isSynced;
	//-------------
	// Functions
	//-------------

	// Use this for initialization
	public void Init()
	{
		if(init) return;
		init = true;

		instance = this;
		revealing = true;
		newBestScore = false;
		// The null-conditional chain yields a nullable int, and .Value throws when the handler or
		// the selected contest is null.
		bestScore = (CashLeagueContestHandler.instance?.currentSelectedContest?.userStats.userBestScore).Value;
		// A best score of -1 marks the user's stats as not yet synced, and this flag goes to the
		// UI on every refresh.
		if(bestScore == -1)
		{
			isSynced = false;
		}
		else
		{
			isSynced = true;
		}
		CounterUI.Show ();
		CounterUI.Refresh (score, bestScore, newBestScore , isSynced);
		Debug.LogError("isSyncedd---------"+isSynced.ToString()+bestScore);

	}

	public void UpdateScore(BallChar ballChar)
	{
		// Campaign IDs 1 to 5 pick the scoring rule. Any other ID, or no selected contest, leaves
		// the score unchanged, though the UI still refreshes.
		switch(CashLeagueContestHandler.instance.currentSelectedContest?.campaignID)
		{
			case 1: TotalScore(ballChar.scoreOnThisBall);
					break;
			case 2: Sixes(ballChar.scoreOnThisBall, ballChar.isSix);
					break;
			case 3: Fours(ballChar.scoreOnThisBall, ballChar.isFour);
					break;
			// A ball counts only when it is a single and neither a four nor a six.
			case 4: Singles(ballChar.scoreOnThisBall, ballChar.isSingle(), ballChar.isSix, ballChar.isFour);
					break;
			case 5: Partnership(ballChar.scoreOnThisBall, ballChar.isWicket);
					break;
		}

		// The first ball that beats the best raises the flag; from then on the best score rises
		// with the live score whenever the live score is higher, including on the current ball.
		if(!newBestScore)
		{
			newBestScore |= (score > bestScore);
		}
		// Example with a best of 10: a score of 11 sets the flag and the best to 11, and a later
		// score of 9 leaves the best at 11.
		if(newBestScore && score > bestScore)
		{
			bestScore = score;
			// Writing the new best back to the contest's userStats means any later read of
			// userBestScore sees it.
			CashLeagueContestHandler.instance.currentSelectedContest.userStats.userBestScore = score;
		}

		CounterUI.Refresh (score, bestScore, newBestScore , isSynced);
		MyDebug.LogRed(CashLeagueContestHandler.instance.currentSelectedContest.contestName , score);
	}
	private void TotalScore(int runScore)
	{
		Debug.Log("RunScore----TotalScore---"+runScore);
		score += runScore;
	}

	private void Sixes(int runScore , bool isSix)
	{
		Debug.Log("RunScore---Sixes----"+runScore+isSix.ToString());
		if(isSix)
			score++;
	}

	private void Fours(int runScore , bool isFour)
	{
		Debug.Log("RunScore----Fours---"+runScore+isFour.ToString());
		if(isFour)
			score++;
	}

	private void Singles(int runScore , bool isSingle , bool isSix , bool isFour)
	{
		Debug.Log("RunScore----Singles---"+runScore+isSingle.ToString());
		if(isSingle && !isFour && !isSix)
			score++;
	}

	private void Partnership(int runScore , bool isWicket)
	{
		Debug.Log("RunScore----Partnership---"+runScore+isWicket.ToString());
		// A wicket resets the score, so it counts runs since the last wicket: 4, 2, wicket, 1
		// gives 1, while bestScore keeps 6.
		if(isWicket)
			score = 0;
		else
			score += runScore;
	}

	/// <summary>
	/// The static instance is set while this is enabled and cleared on disable.
	/// </summary>
	void OnEnable(){
		instance = this;
	}


	void OnDisable(){
		instance = null;
	}

	/// <summary>
	/// Returns the label for campaign IDs 1 to 5, and an empty string for any other ID.
	/// </summary>
	public string ScoreText(int campaignID)
	{
		string returnString = "";
		switch(campaignID)
		{
			case 1: returnString = "RUNS:";
					break;
			case 2: returnString =  "SIX (6s):";
					break;
			case 3: returnString =  "FOUR (4s):";
					break;
			case 4: returnString =  "SINGLE (1s):";
					break;
			case 5: returnString =  "PARTNERSHIP:";
					break;
		}
		return returnString;
	}

	void LateUpdate()
	{
		if(init)
		{

			if(revealing)
			{
				if(myGroup.alpha < 1)
				{
					// The alpha climbs from its current value, never below the low end, towards 1
					// over time; the low end is 0.3 when sound is on and 0 otherwise.
					myGroup.alpha = Mathf.MoveTowards(Mathf.Max(myGroup.alpha, Prefences.p.IsSoundActive() ? 0.3f:0f), 1, Time.deltaTime);
				}
			}
			else
			{
				if(myGroup.alpha > 0)
				{
					// When sound is active, hiding stops at 0.3, so the counter stays faintly
					// visible. At Time.deltaTime per frame, a fade from 1 to 0 takes about one
					// second.
					myGroup.alpha = Mathf.MoveTowards(myGroup.alpha, Prefences.p.IsSoundActive() ? 0.3f:0f,  Time.deltaTime);
				}
			}
		}
	}

	internal void SetState(string inningStates)
	{
		// Only the listed state names change the flag, and any other state keeps the current fade
		// direction.
		switch(inningStates)
		{
			case "balldelivered_3":
			case "bowlerRuning_2":
			case "ballHitTravelling_5":
			case "ballReturningBack_6":

				revealing = true;

			break;
			case "beginState_0":
			case "bowlerWaiting_1":
			case "Umpire_8":

				revealing = false;

			break;
		}
	}
}
