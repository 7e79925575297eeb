/*
 * Holds one language's commentary clips as inspector-filled fields, which CommentryAudio reads
 * from the English or Hindi prefab. Awake registers the first instance in csp and keeps it across
 * scene loads.
 */
using UnityEngine;

public class CommentrySoundPack : MonoBehaviour {
	public static CommentrySoundPack csp;

	[SerializeField]
	public MultiAudioClips[] StadiumRoamWelcome;
	public AudioClip[] TeamWalkin;

	public AudioClip AnotherRunAdded;
	public AudioClip AulTheWayFor4Runs;
	public AudioClip CouldNtApplyThatAnyBetterMyself;
	public AudioClip FantasticShot;
	public AudioClip LovelyShot;
	public AudioClip NiceBowling;
	public AudioClip OneBounceAndOverTheBoundary;
	public AudioClip OneMoreDotBallInThisOver;
	public AudioClip OweAnotherMiss;
	public AudioClip OweHeVeryQuickHeShouldPunishTheBatsmanWithPurePace;
	public AudioClip ThatsADotBallAgain;
	public AudioClip ThatsOneMoreRunToTheTotal;
	public AudioClip ThatsOuttCaughtInTheField;
	public AudioClip TheBatsmanIsHavingAHardTimeSpottingTheBall;
	public AudioClip ThisIsInTheAir;
	public AudioClip VeryGoodRunUp;

		/// <summary>
		/// The arrays are indexed with their length as a modulo divisor, so each must hold at least
		/// one clip.
		/// </summary>
		public AudioClip[] NiceFieldingStop2Words;
		public AudioClip[] NiceCatchSentence;

		public AudioClip[] BattingLongSentenceEarly;
		public AudioClip[] BattingLongSentenceMid2ndInning;

		public AudioClip[] BattingGoodHitNoRuns;
		public AudioClip[] BattingLooseHitNoRuns;
		public AudioClip[] BattingFour;
		public AudioClip[] BattingSix;
		public AudioClip[] BattingRunOut;
		public AudioClip[] BattingNotPlayed;
		public AudioClip[] BattingSingle;
		public AudioClip[] BattingDouble;
		public AudioClip[] InningOverAllOut;
		public AudioClip[] InningOverOversFinished;
		public AudioClip[] MatchOverWin2ndBatting;
		public AudioClip[] MatchOverWin1stBatting;
		public AudioClip[] MatchOverLoss1stBatting;
		public AudioClip[] MatchOverLoss2ndBatting;
		public AudioClip[] MatchOverTie;

	void Awake()
	{
		// A later instance leaves csp unchanged and is not destroyed.
		if (csp != null)
		{
			return;
		}
		DontDestroyOnLoad (this);
		csp = this;
	}
}

[System.Serializable]
public class MultiAudioClips
{
	public AudioClip[] audioClip; }
