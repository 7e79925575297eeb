/*
 * Queues spoken commentary clips and plays them one at a time through one AudioSource, while
 * nudging crowd ambience through CrowdSoundModulator. Event methods pick a clip from the language
 * pack chosen in Start and append it with playAudio. Update starts the head of playBuffer whenever
 * the source falls silent. clearBufferAndStop empties the queue at once or after a volume fade.
 * Many picks add a per-method counter to a random offset so that repeated calls vary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommentryAudio : MonoBehaviour {
	public static CommentryAudio ca;

	public CommentrySoundPack commentaryPack;

	/// <summary>
	/// Seconds of queued speech: each queued clip's length is added here, Update subtracts the
	/// frame time, and it is zeroed when the source is idle with nothing queued.
	/// </summary>
	public float bufferLength;

	public AudioSource umpireAudioSource;

	/// <summary>
	/// While set, Update lowers fadeVolume by oneByfadeDuration per second and clears everything
	/// once it drops below zero.
	/// </summary>
	bool fadeAndStop;

	float oneByfadeDuration;

	float fadeVolume;

	
	/// <summary>
	/// FIFO queue of clips waiting to play; index 0 plays next. The 5 is only the starting
	/// capacity.
	/// </summary>
	public List<AudioClip> playBuffer = new List<AudioClip> (5);

    void Awake()
	{
        // A second copy destroys itself and its GameObject, so the instance held in ca survives
        // scene reloads.
        if (ca != null)
        {
            if (ca != this)
            {
                Destroy(this);
                DestroyImmediate(gameObject);
            }
            else
            {
				hasBattingLongSentenceEarlyPlayed = false;
            }
        }
        else
        {
            DontDestroyOnLoad(this);
            ca = this;
		    umpireAudioSource = GetComponent<AudioSource> ();
        }
		Match.mmd.CommentrySwictchable ();
	}

	/// <summary>
	/// Resets the queue length and the once-per-match flag, then takes the clip pack from the
	/// English or Hindi prefab according to the language preference.
	/// </summary>
	public void Start() {
		bufferLength = 0;
		hasBattingLongSentenceEarlyPlayed = false;
		if (Prefences.p.IsEnglishActive ()) {
			commentaryPack = Match.mmd.englishPrefab.GetComponent<CommentrySoundPack> ();
		} else {
			commentaryPack = Match.mmd.hindiPrefab.GetComponent<CommentrySoundPack> ();
		}
	}

	/// <summary>
	/// Null clips, such as unset pack fields, are skipped instead of queued.
	/// </summary>
	public void playAudio(AudioClip ac) {
		if (ac != null) {
			playBuffer.Add (ac);
			bufferLength += ac.length;
		}
	}

	/// <summary>
	/// Stop leaves the source idle, so Update starts ac on the next frame as the only entry. This
	/// path does not add to bufferLength.
	/// </summary>
	public void clearBufferAndPlay(AudioClip ac) {
		clearBufferAndStop ();
		playBuffer.Add (ac);
	}

	/// <summary>
	/// The fade starts from the current volume: with volume 1 and duration 2, Update subtracts 0.5
	/// per second, so the queue clears after about two seconds.
	/// </summary>
	public void clearBufferAndStop(bool withFade, float duration=2){
		if (withFade&&duration>0) {
			fadeAndStop = withFade;
			oneByfadeDuration = 1 / duration;
			fadeVolume = umpireAudioSource.volume;
		} else {
			clearBufferAndStop ();
		}
	}

	public void clearBufferAndStop() {
		playBuffer.Clear ();
		bufferLength = 0;
		umpireAudioSource.Stop ();
	}

	int dotBallTurn = 1;
	/// <summary>
	/// The branch depends on whether this ball and the previous one touched the bat. Each switch
	/// adds a random offset to the rising dotBallTurn, so some values stay silent.
	/// </summary>
	public void dotBall(BallChar bc,BallChar lastBc)
	{
		CrowdSoundModulator.csm.SetEnthusiasmTo (0.15f,0.3f);
			if (!bc.isStruckByBat) {
				if (!lastBc.isStruckByBat) {
				// Random.Range(0, 9) gives 0 to 8. Values 5 to 8 say nothing, and 0 and 1 fall to
				// default. Example: dotBallTurn 1 becomes 2, and a random 3 gives 5, which is
				// silent.
				switch ((++dotBallTurn+Random.Range(0,9))%9) {
				case 5:
				case 6:
				case 7:
				case 8:
					break;
				default:
					playAudio (commentaryPack.OweAnotherMiss);
					break;
					case 2:
					playAudio (commentaryPack.TheBatsmanIsHavingAHardTimeSpottingTheBall);
					break;
					case 3:
						playAudio (commentaryPack.ThatsADotBallAgain);
					break;
					case 4:
						playAudio (commentaryPack.OneMoreDotBallInThisOver);
					break;
				}
				} else {
				// Values 4 to 8 stay silent, so five of nine values produce no speech.
				switch ((++dotBallTurn+Random.Range(0,9))%9) {
					case 4:
					case 5:
					case 6:
					case 7:
					case 8:
						break;
					default:
						playAudio (commentaryPack.TheBatsmanIsHavingAHardTimeSpottingTheBall);
						break;
					case 2:
						playAudio (commentaryPack.OneMoreDotBallInThisOver);
						break;
					case 3:
						playAudio (commentaryPack.ThatsADotBallAgain);
						break;

				}
				}
			} else {
			// Value 0 speaks through default and 1 picks the other line. Values 2 to 5 are silent.
			switch ((++dotBallTurn+Random.Range(0,6))%6) {
			default:
				playAudio (commentaryPack.ThatsADotBallAgain);
				break;
			case 1:
					playAudio (commentaryPack.OneMoreDotBallInThisOver);
				break;
			case 2:
			case 3:
			case 4:
			case 5:
				break;
			}
			}
	}

	/// <summary>
	/// The order matters. A new clip's volume is first set to 1 or 0, and the fade block below then
	/// overrides it in the same frame, so a clip started mid-fade keeps fading.
	/// </summary>
	public void Update() {
		if (bufferLength > 0) {
			bufferLength -= Time.deltaTime;
		} else {
			bufferLength = 0;;
		}

		if (!umpireAudioSource.isPlaying) {
			if (playBuffer.Count > 0) {
				umpireAudioSource.clip = playBuffer [0];
				umpireAudioSource.volume = Prefences.p.IsSoundActive () ? 1 : 0;
				umpireAudioSource.Play ();
				playBuffer.RemoveAt (0);
			} else {
				bufferLength = 0;
			}
		}
	
		if (fadeAndStop) {
			fadeVolume -= Time.deltaTime*oneByfadeDuration;
			if (fadeVolume < 0) {
				fadeVolume = 0;
				fadeAndStop = false;
				clearBufferAndStop ();
			} else {
				umpireAudioSource.volume = fadeVolume;
			}
		}
	}



	/// <summary>
	/// m is the horizontal speed. Steep shots, with vertical speed above 0.7 times m, only report
	/// being in the air above speed 10. Flatter shots under vertical speed 10 are graded over 30,
	/// 20 and 10. The last SetEnthusiasmTo call wins: velocity (3, 1, 2) has speed about 3.7, so it
	/// sets 0.2 and then 0.12.
	/// </summary>
	public void goodHit(Vector3 velocity)
	{
		float m = Mathf.Sqrt (velocity.x * velocity.x + velocity.z * velocity.z);
		if (velocity.magnitude < 7) {
			CrowdSoundModulator.csm.SetEnthusiasmTo (0.2f,0.5f);
		}
		if (velocity.y>m*.7f) {
				if (velocity.magnitude > 10) {
					playAudio (commentaryPack.ThisIsInTheAir);
					CrowdSoundModulator.csm.SetEnthusiasmTo (0.3f,0.6f);
				}
				return;
			}
		

			if (velocity.y < 10) {
				if (velocity.magnitude > 30) {
					playAudio (commentaryPack.FantasticShot);
				CrowdSoundModulator.csm.SetEnthusiasmTo (0.45f,0.4f);
				return;
				}
					if (velocity.magnitude > 20) {
						playAudio (commentaryPack.LovelyShot);
					CrowdSoundModulator.csm.SetEnthusiasmTo (0.35f,0.4f);
				return;
					}
					if (velocity.magnitude > 10) {
					CrowdSoundModulator.csm.SetEnthusiasmTo (0.15f,0.4f);
					return;
					}
				if (velocity.magnitude < 10) {
					CrowdSoundModulator.csm.SetEnthusiasmTo (0.12f, 0.2f);
				}
			}
	}

	int fourTurn = 3;
	/// <summary>
	/// Starting from 3, the incremented fourTurn is 2 modulo 4 on the third one-bounce four and
	/// every fourth one after it. Other fours fall through to BattingFour.
	/// </summary>
	public void four(int bounceValue) {
			CrowdSoundModulator.csm.SetEnthusiasmTo (0.4f, 0.4f);
			SfxPlayer.sp.playSound (SfxClips.sp.Drums [0],0.6f);
		if (bounceValue == 1) {
			switch ((++fourTurn)%4) {
			case 2:
				switch (UnityEngine.Random.Range (0, 2)) {
				case 0:
					playAudio (commentaryPack.OneBounceAndOverTheBoundary);
					break;
				case 1:
					playAudio (commentaryPack.AulTheWayFor4Runs);
					break;
				}
				return;
			}
		}
			BattingFour ();
	}

	int niceFieldingTurn;
	int niceCatchTurn = 3;
		public void NiceFielding2Words() {
			// Random.Range(0, 4) returns 0 to 3, so the line is spoken three times in four.
			if (Random.Range(0, 4) > 0) {
				AudioClip[] cs = commentaryPack.NiceFieldingStop2Words;
				// (random 0..n-1 plus the incremented counter) mod n stays inside the array. The
				// same pattern below needs each array to hold at least one clip, because its
				// length is the divisor.
				playAudio (cs [(Random.Range (0, commentaryPack.NiceFieldingStop2Words.Length) + ++niceFieldingTurn) % commentaryPack.NiceFieldingStop2Words.Length]);
			}
		}
		public void NiceCatchSentence() {
			if (UnityEngine.Random.Range(0, 4) > 0) {
				AudioClip[] cs = commentaryPack.NiceCatchSentence;
				playAudio (cs [(Random.Range (0, commentaryPack.NiceCatchSentence.Length) + ++niceCatchTurn) % commentaryPack.NiceCatchSentence.Length]);
			}
		}
		int longSentenceEarlyTurn = 1;
		public void BattingLongSentenceEarly() {
				AudioClip[] cs = commentaryPack.BattingLongSentenceEarly;
				playAudio (cs [(Random.Range (0, commentaryPack.BattingLongSentenceEarly.Length) + ++longSentenceEarlyTurn) % commentaryPack.BattingLongSentenceEarly.Length]);
		}
		int longSentenceMidTurn = 1;
		public void BattingLongSentenceMid2ndInning() {
				AudioClip[] cs = commentaryPack.BattingLongSentenceMid2ndInning;
				playAudio (cs [(Random.Range (0, commentaryPack.BattingLongSentenceMid2ndInning.Length) + ++longSentenceMidTurn) % commentaryPack.BattingLongSentenceMid2ndInning.Length]);
		}
		/// <summary>
		/// Set once the early long sentence has been queued. Start clears it.
		/// </summary>
		public bool hasBattingLongSentenceEarlyPlayed;
		public bool hasBBattingLongSentenceMid2ndInningPlayed;

		int goodHitNoRunsTurn = 1;
		public void BattingGoodHitNoRuns() {
					AudioClip[] cs = commentaryPack.BattingGoodHitNoRuns;
					playAudio (cs [(Random.Range (0, commentaryPack.BattingGoodHitNoRuns.Length) + ++goodHitNoRunsTurn) % commentaryPack.BattingGoodHitNoRuns.Length]);
		}
		int looseHitNoRunsTurn = 1;
		public void BattingLooseHitNoRuns() {
					AudioClip[] cs = commentaryPack.BattingLooseHitNoRuns;
					playAudio (cs [(Random.Range (0, commentaryPack.BattingLooseHitNoRuns.Length) + ++looseHitNoRunsTurn) % commentaryPack.BattingLooseHitNoRuns.Length]);
		}

		int battingFourTurn = 1;
		public void BattingFour() {
					AudioClip[] cs = commentaryPack.BattingFour;
			playAudio (cs [(Random.Range (0, commentaryPack.BattingFour.Length) + ++battingFourTurn) % commentaryPack.BattingFour.Length]);
		}

		int battingSixTurn = 1;
		public void BattingSix() {
			CrowdSoundModulator.csm.SetEnthusiasmTo (0.45f, 0.4f);
			SfxPlayer.sp.playSound (SfxClips.sp.Drums [0],0.7f);
					AudioClip[] cs = commentaryPack.BattingSix;
					playAudio (cs [(Random.Range (0, commentaryPack.BattingSix.Length) + ++battingSixTurn) % commentaryPack.BattingSix.Length]);
		}
		/// <summary>
		/// Shared with StadiumRoamWelcome and TeamWalkin, so each call shifts the others' picks.
		/// </summary>
		int runOutAndWelcomeTurn = 1;
		public void BattingRunOut() {
					AudioClip[] cs = commentaryPack.BattingRunOut;
					playAudio (cs [(Random.Range (0, commentaryPack.BattingRunOut.Length) + ++runOutAndWelcomeTurn) % commentaryPack.BattingRunOut.Length]);
		}
		int notPlayedTurn = 4;
		public void BattingNotPlayed() {
					AudioClip[] cs = commentaryPack.BattingNotPlayed;
					playAudio (cs [(Random.Range (0, commentaryPack.BattingNotPlayed.Length) + ++notPlayedTurn) % commentaryPack.BattingNotPlayed.Length]);
		}
		int singleTurn = 4;
		public void BattingSingle() {
					AudioClip[] cs = commentaryPack.BattingSingle;
					playAudio (cs [(Random.Range (0, commentaryPack.BattingSingle.Length) + ++singleTurn) % commentaryPack.BattingSingle.Length]);
		}
		int doubleTurn = 4;
		public void BattingDouble() {
					AudioClip[] cs = commentaryPack.BattingDouble;
					playAudio (cs [(Random.Range (0, commentaryPack.BattingDouble.Length) + ++doubleTurn) % commentaryPack.BattingDouble.Length]);
		}

		int allOutTurn = 5;
		public void InningOverAllOut() {
			// In TEST mode the pick covers indices 1 to Length-1 and skips the first clip, so the
			// array needs at least two clips there.
			if (Match.mmd.gameMode.mode == Mode.TEST) {
				playAudio (commentaryPack.InningOverAllOut [Random.Range (1, commentaryPack.InningOverAllOut.Length)]);
				return;
			}
					AudioClip[] cs = commentaryPack.InningOverAllOut;
					playAudio (cs [(Random.Range (0, commentaryPack.InningOverAllOut.Length) + ++allOutTurn) % commentaryPack.InningOverAllOut.Length]);
		}
	int oversFinishedTurn = 3;
		public void InningOverOversFinished() {
					AudioClip[] cs = commentaryPack.InningOverOversFinished;

					// Cuts off queued speech so the end-of-innings line plays next.
					clearBufferAndPlay (cs [(Random.Range (0, commentaryPack.InningOverOversFinished.Length) + ++oversFinishedTurn) % commentaryPack.InningOverOversFinished.Length]);
		}

	int matchOverTurn;
		public void MatchOverWon() {
					AudioClip[] cs = commentaryPack.MatchOverWin1stBatting;

					clearBufferAndPlay (cs [(Random.Range (0, commentaryPack.MatchOverWin1stBatting.Length) + ++matchOverTurn) % commentaryPack.MatchOverWin1stBatting.Length]);
		}
		public void MatchOverLoss() {
					AudioClip[] cs = commentaryPack.MatchOverLoss1stBatting;

					clearBufferAndPlay (cs [(Random.Range (0, commentaryPack.MatchOverLoss1stBatting.Length) + ++matchOverTurn) % commentaryPack.MatchOverLoss1stBatting.Length]);
		}
		public void MatchOverTie() {
					AudioClip[] cs = commentaryPack.MatchOverTie;

					clearBufferAndPlay (cs [(Random.Range (0, commentaryPack.MatchOverTie.Length) + ++matchOverTurn) % commentaryPack.MatchOverTie.Length]);
		}

		/// <summary>
		/// The first-time tutorial and NORMAL mode both force entry 0. Otherwise the index also
		/// mixes in the frame count. Each entry needs at least two clips, and a third is queued
		/// when present.
		/// </summary>
		public void StadiumRoamWelcome() {
			MultiAudioClips[] cs = commentaryPack.StadiumRoamWelcome;

			int no = (Random.Range (0, commentaryPack.StadiumRoamWelcome.Length) + ++runOutAndWelcomeTurn + Time.renderedFrameCount) % commentaryPack.StadiumRoamWelcome.Length;
			if (TutorialManager.IsFTUEActive) {
				no = 0;
			}
			if (Match.mmd.gameMode.mode == Mode.NORMAL) {
				no = 0;
			}
			playAudio (cs [no].audioClip[0]);
			playAudio (cs [no].audioClip[1]);
			if (cs [no].audioClip.Length > 2) {
				playAudio (cs [no].audioClip[2]);
			}
	}
		public void TeamWalkin() {
					AudioClip[] cs = commentaryPack.TeamWalkin;

					playAudio(cs [(Random.Range (0, commentaryPack.TeamWalkin.Length) + ++runOutAndWelcomeTurn + Time.renderedFrameCount) % commentaryPack.TeamWalkin.Length]);
		}

	/// <summary>
	/// Example: 10 match overs gives 2.5, truncated to 2, so the line fires when totalOvers() is 2
	/// and the current over holds three balls.
	/// </summary>
	public void beginStateStarted(Innings innings){
		if ((int)(Match.mmd.noOfOvers / 4f) == innings.overManager.totalOvers() && innings.overManager.currentOver.balls.Count == 3) {
			if (!hasBattingLongSentenceEarlyPlayed) {
				BattingLongSentenceEarly ();
				hasBattingLongSentenceEarlyPlayed = true;
			}
		}
	}

	/// <summary>
	/// A dot first gets a dotBall line. One more line is then always added: loose or good hit below
	/// or above force 9, or not played when the bat missed. A dot can therefore queue two clips.
	/// </summary>
	public void DotBall(BallChar lastBall){

		if (lastBall.isDot)
			CommentryAudio.ca.dotBall (BallInformationHolder.ballInfo.ballchar, lastBall);
			
		if (Match.mmd.currentInnings.overManager.lastBall.isStruckByBat) {
			if (BallInformationHolder.ballInfo.forceMagnitude < 9) {
				BattingLooseHitNoRuns ();
			} else {
				BattingGoodHitNoRuns ();
			}
		} else {
			BattingNotPlayed ();
		}
	}
}
