/*
 * Chooses and plays the batsman's stroke for a swipe. isAvailableThenSelectShotAndHit either plays
 * a pending special shot through hitSpecialShot, or filters allShots by control scheme, power
 * type, game mode and handedness, then scores each remaining shot against the normalized swipe. On
 * the normal path it picks at random from the first few passing candidates, or from the failing
 * ones when none pass. The chosen shot is played through hitShot, which sets the shot's animation
 * blend before triggering it, and its name is written to the current ball's record. maxScoreShot
 * and maxShotScore carry the choice between these steps, and the static ss points to the last
 * instance woken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShotSelector : MonoBehaviour
{
	public Text ShotDebugText;

	/// <summary>
	/// Set in Awake, so it refers to the most recently woken selector.
	/// </summary>
	public static ShotSelector ss;

	/// <summary>
	/// Shots that scored above 0.6 and are expected to connect; cleared on every normal-path
	/// selection.
	/// </summary>
	public MSortedList shotListPassed = new MSortedList(32);

	/// <summary>
	/// Shots whose wontHitFinally flag was set after scoring; drawn from only when no shot passes.
	/// </summary>
	public MSortedList shotListFailed = new MSortedList(32);

	public float shotSelectionMagnitude = 0.6f;

	public ShotBase[] allShots;

	public ShotBase helicopterShot;

	public ShotBase reverseShot;

	public ShotBase scoopShot;

	public ShotBase upperCutShot;

	/// <summary>
	/// Normalized swipe on the normal path; hitSpecialShot replaces it with a preset direction.
	/// </summary>
	public Vector3 playerSwipeDirection;

	public float maxShotScore;

	public ShotBase maxScoreShot;

	public float scoreTemp;

	public ShotBase s;

	public bool battingShotAnimationPlayed;

	private Animator batsmanAnimator;

	private Vector3 helicopterSwipe = new Vector3(0.1f, -1f, 0f);

	private Vector3 reverseSwipe = new Vector3(-0.75f, 0.5f, 0f);

	private Vector3 scoopSwipe = new Vector3(0.5f, 0.5f, 0f);

	private Vector3 upperCutSwipe = new Vector3(-0.5f, 0.5f, 0f);

	/// <summary>
	/// Each left-handed preset is its right-handed one with x negated, e.g. reverse (-0.75, 0.5)
	/// becomes (0.75, 0.5).
	/// </summary>
	private Vector3 helicopterSwipeLeftHanded = new Vector3(-0.1f, -1f, 0f);

	private Vector3 reverseSwipeLeftHanded = new Vector3(0.75f, 0.5f, 0f);

	private Vector3 scoopSwipeLeftHanded = new Vector3(-0.5f, 0.5f, 0f);

	private Vector3 upperCutSwipeLeftHanded = new Vector3(0.5f, 0.5f, 0f);

	private void Awake()
	{
		ss = this;
		// Precompilation runs only when the coroutine switcher reports a precompile pass.
		if (SwitchingCoroutine.instance.IsPreCompiling)
		{
			Precompilation();
		}
	}

	public void Precompilation()
	{
		// Fetching each method's function pointer makes the runtime prepare its code before first
		// real use; NonPublic is included here, so private methods are covered as well.
		System.Reflection.MethodInfo[] methods = typeof(ShotSelector).GetMethods(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy);
		foreach (System.Reflection.MethodInfo methodInfo in methods)
		{
			methodInfo.MethodHandle.GetFunctionPointer();
		}
	}

	private void Start()
	{
	}

	public bool isAvailableThenSelectShotAndHit(SwipeGesture swipeGesture, BallChar bc, Animator batsmanAnimator)
	{
		// A pending special shot bypasses scoring; its availability is cleared so the next swipe
		// takes the normal path.
		if (BatsmanInputProcessor.bip.isSpecialShotAvailable)
		{
			BatsmanInputProcessor.bip.userSpecialShotSelected = true;
			BatsmanInputProcessor.bip.isSpecialShotAvailable = false;
			UnityEngine.Debug.Log("BatsmanInputProcessor.bip.isSpecialShotAvailable");
			hitSpecialShot(BatsmanInputProcessor.bip.specialShot);
			BallInformationHolder.ballInfo.ballchar.isBattingAnimationPlayed = true;
			BallInformationHolder.ballInfo.ballchar.selectedShotName = maxScoreShot.shotName;
			return true;
		}
		else
		{
			Debug.Log(" from ShotSelector isAvailableThenSelectShotAndHit() ", this);
			// -1 marks that nothing is chosen yet; a negative score at the check below ends the
			// call with false.
			maxShotScore = -1f;
			playerSwipeDirection = swipeGesture.direction.normalized;
			shotListPassed.Clear();
			shotListFailed.Clear();
			for (int i = 0; i < allShots.Length; i++)
			{
				s = allShots[i];
				if (s.disableShotFromSelector)
				{
					continue;
				}
				if (s.shotName == "DriveShot")
				{
					MyDebug._log(string.Format("s,shotname {0}", s.shotName));
					continue;
				}
				// With defense/loft buttons, defense and the no-button state exclude the same six
				// shots, while loft excludes the backfoot drives and the sweep.
				if (Prefences.p.hasDefenseLoftButtonBattingControls())
				{
					if (PowerMeter.pm.IsDefenseSelected)
					{
						if (s.shotName == "PullBack" || s.shotName == "ReverseShot" || s.shotName == "LateCutShot" || s.shotName == "HookShot2" || s.shotName == "ReverseSweep" || s.shotName == "Unorthodox")
						{
							continue;
						}
						if (s.shotName == "DriveShot")
						{
							MonoBehaviour.print("DriveShot        s,shotname" + s.shotName);
							continue;
						}
					}
					else if (PowerMeter.pm.IsLoftSelected)
					{
						if (s.shotName == "BackfootOnDriveShot" || s.shotName == "BackfootCoverDrive" || s.shotName == "BackfootStraightDrive" || s.shotName == "BackfootOffDrive" || s.shotName == "BackfootDefensiveShot" || s.shotName == "SweepShot")
						{
							MonoBehaviour.print("Loft Selected ignored shot  s,shotname" + s.shotName);
							continue;
						}
					}
					else if (s.shotName == "PullBack" || s.shotName == "ReverseShot" || s.shotName == "LateCutShot" || s.shotName == "HookShot2" || s.shotName == "ReverseSweep" || s.shotName == "Unorthodox")
					{
						continue;
					}
				}
				// While the AI bats, a shot whose object name is LateCutShot is only logged; this
				// branch never reaches scoring.
				if (Match.mmd.currentInnings.isAIBatting && s.name == "LateCutShot")
				{
					MonoBehaviour.print("LateCutShot      s,shotname" + s.shotName);
				}
				else
				{
					// UpperCutShot and HelicopterShot are scored only with advanced or
					// defense/loft controls and power type LOB6_RED8 or LOB6_RED7.
					if (s.shotName == "UpperCutShot")
					{
						if ((Prefences.p.hasAdvanceBattingControls() || Prefences.p.hasDefenseLoftButtonBattingControls()) && (PowerMeter.pm.powerType == PowerType.LOB6_RED8 || PowerMeter.pm.powerType == PowerType.LOB6_RED7))
						{
							MonoBehaviour.print("UpperCutShot     s,shotname" + s.shotName);
						}
						else
						{
							MonoBehaviour.print("UpperCutShot else    s,shotname" + s.shotName);
							continue;
						}
					}
					if (s.shotName == "HelicopterShot")
					{
						if ((!Prefences.p.hasAdvanceBattingControls() && !Prefences.p.hasDefenseLoftButtonBattingControls()) || (PowerMeter.pm.powerType != PowerType.LOB6_RED8 && PowerMeter.pm.powerType != PowerType.LOB6_RED7))
						{
							continue;
						}
						MonoBehaviour.print("HelicopterShot       s,shotname" + s.shotName);
					}
					// For a left-handed batsman the helicopter shot is only logged here, so it is
					// never scored on this path.
					if (!Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded && s.shotName == "HelicopterShot")
					{
						MonoBehaviour.print("HelicopterShot       s,shotname" + s.shotName);
					}
					else
					{
						if (Match.mmd.gameMode.mode == Mode.TEST && (s.shotName == "RampShot" || s.shotName == "ScoopShot" || s.shotName == "HelicopterShot" || s.shotName == "ReverseShot" || s.shotName == "ReverseSweep" || s.shotName == "Unorthodox" || s.shotName == "ReverseShotSlower"))
						{
							Debug.LogError("Batsman not play " + s.shotName + "   in test mode");
							continue;
						}
						// Defensive shots need advanced or defense/loft controls, a human batsman
						// and the default power type.
						if (s.shotName == "StraightDefensiveShot" || s.shotName == "BackfootDefensiveShot")
						{
							if ((!Prefences.p.hasAdvanceBattingControls() && !Prefences.p.hasDefenseLoftButtonBattingControls()) || (Match.mmd.currentInnings.isAIBatting || PowerMeter.pm.powerType != default(PowerType)))
							{
								continue;
							}
							MonoBehaviour.print("StraightDefensiveShot  or  BackfootDefensiveShot    s,shotname" + s.shotName);
						}
						// Under these controls and power types this punch shot is only logged, so
						// it enters neither list.
						if (s.shotName == "BackfootPullPunchShot" && (Prefences.p.hasAdvanceBattingControls() || Prefences.p.hasDefenseLoftButtonBattingControls()) && (PowerMeter.pm.powerType == PowerType.LOB4_ORANGE6 || PowerMeter.pm.powerType == PowerType.LOB6_RED7 || PowerMeter.pm.powerType == PowerType.LOB6_RED8))
						{
							MonoBehaviour.print("BackfootPullPunchShot     s,shotname" + s.shotName);
						}
						else if (s.canBeUsedToHitInDirection(playerSwipeDirection))
						{
							scoreTemp = s.dotProductDirection(bc, playerSwipeDirection);
							// A shot must reach its own ShotSelectionMagnitude; failing shots are
							// listed at any such score, passing ones only above 0.6.
							if (!(scoreTemp < s.ShotSelectionMagnitude))
							{
								s.rehreshWontHitFinally();
								if (s.wontHitFinally)
								{
									shotListFailed.Add(scoreTemp, s);
								}
								else if (scoreTemp > 0.6f)
								{
									// A qualifying StraightDriveOnShot replaces all earlier
									// candidates and stops the scan, so it is the only passing
									// shot and index 0 is drawn.
									if (s.shotName == "StraightDriveOnShot")
									{
										shotListPassed.Clear();
										shotListPassed.Add(scoreTemp, s);
										break;
									}
									shotListPassed.Add(scoreTemp, s);
								}
							}
						}
					}
				}
			}
			if (shotListPassed.Count > 0)
			{
				// Random.Range excludes its upper bound: with five passing shots the index is 0, 1
				// or 2; with one it is 0.
				int index = UnityEngine.Random.Range(0, Mathf.Min(shotListPassed.Count, 3));
				// A test scenario can force the shot, but the score still comes from the list at
				// the drawn index.
				if (TestScenarios.instance.canForceShot && TestScenarios.instance.forceShot != null)
				{
					maxScoreShot = TestScenarios.instance.forceShot;
				}
				else
				{
					maxScoreShot = (ShotBase)shotListPassed.getObject(index);
				}
				maxShotScore = shotListPassed.getKey(index);
			}
			else
			{
				// Same draw over the failed shots, limited to the first two entries.
				int index2 = UnityEngine.Random.Range(0, Mathf.Min(shotListFailed.Count, 2));
				if (TestScenarios.instance.canForceShot && TestScenarios.instance.forceShot != null)
				{
					maxScoreShot = TestScenarios.instance.forceShot;
				}
				else
				{
					maxScoreShot = (ShotBase)shotListFailed.getObject(index2);
				}
				maxShotScore = shotListFailed.getKey(index2);
			}
		}
		// During first-time loading outside save mode the call reports success without playing any
		// shot.
		if (PreLoadMethodsAndTextures.isFirstTimeLoading && !SaveMode.instance.isUserPlayingSaveMode)
		{
			return true;
		}
		if (maxShotScore < 0f)
		{
			Debug.Log("No Shot Feasible Case " + maxShotScore, this);
			return false;
		}
		// On the first ball of over 1 with the AI bowling in the tutorial, a fixed drive for the
		// batsman's hand is played instead of the selected shot.
		if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.isAIBowling && Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 0)
		{
			if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
			{
				hitShot(getShotFromName("CoverDriveOffShot"), batsmanAnimator);
			}
			else
			{
				hitShot(getShotFromName("OnDriveOnShot"), batsmanAnimator);
			}
		}
		else
		{
			if (Match.mmd.gameMode.mode == Mode.TEST && ConfidenceController.instance != null)
			{
				MonoBehaviour.print("maxScoreShot" + maxScoreShot.shotName + "Elevation::::" + maxScoreShot.maxElevation);
				// Elevation follows confidence: with min 10, max 30 and confidence 0.25, Lerp
				// gives 15; Lerp clamps confidence to 0..1.
				maxScoreShot.curentElevation = Mathf.Lerp(maxScoreShot.minElevation, maxScoreShot.maxElevation, ConfidenceController.instance.confidence);
				MonoBehaviour.print("maxScoreShot" + maxScoreShot.shotName + " Modified Elevation::::" + maxScoreShot.curentElevation);
			}
			hitShot(maxScoreShot, batsmanAnimator);
			if (ShotDebugText != null)
			{
				ShotDebugText.text = "Shot Played: " + maxScoreShot.shotName;
			}
		}
		BallInformationHolder.ballInfo.ballchar.isBattingAnimationPlayed = true;
		BallInformationHolder.ballInfo.ballchar.selectedShotName = maxScoreShot.shotName;
		return true;
	}

	/// <summary>
	/// Parameters are set before hitball so the blend values are in place when the shot's trigger
	/// fires.
	/// </summary>
	public void hitShot(ShotBase s, Animator batsmanAnimator)
	{
		s.setAnimationParameter();
		s.hitball(batsmanAnimator);
		this.batsmanAnimator = batsmanAnimator;
	}

	/// <summary>
	/// Plays a special shot using a preset swipe chosen by shot and handedness; any other shot
	/// leaves playerSwipeDirection as it was. It uses the current batsman's animator rather than
	/// one passed in.
	/// </summary>
	public void hitSpecialShot(ShotBase s)
	{
		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			if (s == helicopterShot)
			{
				playerSwipeDirection = helicopterSwipe;
			}
			else if (s == reverseShot)
			{
				playerSwipeDirection = reverseSwipe;
			}
			else if (s == scoopShot)
			{
				playerSwipeDirection = scoopSwipe;
			}
			else if (s == upperCutShot)
			{
				playerSwipeDirection = upperCutSwipe;
			}
		}
		else if (s == helicopterShot)
		{
			playerSwipeDirection = helicopterSwipeLeftHanded;
		}
		else if (s == reverseShot)
		{
			playerSwipeDirection = reverseSwipeLeftHanded;
		}
		else if (s == scoopShot)
		{
			playerSwipeDirection = scoopSwipeLeftHanded;
		}
		else if (s == upperCutShot)
		{
			playerSwipeDirection = upperCutSwipeLeftHanded;
		}
		BallInformationHolder.ballInfo.ballPositionWhenSwiped = BallInformationHolder.ballInfo.transform.position;
		maxScoreShot = s;
		// 5 keeps the score positive, marking a shot as chosen.
		maxShotScore = 5f;
		s.setAnimationParameter();
		s.hitball(Match.mmd.currentInnings.battingTeam.currentBatsman.animator);
	}

	/// <summary>
	/// Linear search by shotName; returns the first match, or null when none matches.
	/// </summary>
	public ShotBase getShotFromName(string name)
	{
		for (int i = 0; i < allShots.Length; i++)
		{
			if (allShots[i].shotName == name)
			{
				return allShots[i];
			}
		}
		return null;
	}
}

/// <summary>
/// Orders floats from largest to smallest: Compare(1, 2) returns 2.CompareTo(1), which is positive,
/// so 2 sorts first.
/// </summary>
internal class ReverseComparer : IComparer<float>
{
	public int Compare(float x, float y)
	{
		return y.CompareTo(x);
	}
}
