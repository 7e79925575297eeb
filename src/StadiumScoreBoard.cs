/*
 * Mirrors match state onto every stadium scoreboard in the scene and drives their Hawk-Eye review
 * overlay. Each board adds itself to a shared static list in Awake and removes itself in
 * OnDestroy. The static methods loop over that list and call the matching instance method on each
 * board. Score updates reach every registered board, while overlay calls skip boards whose
 * GameObject is inactive in the hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StadiumScoreBoard : MonoBehaviour {
	/// <summary>
	/// Shared registry of boards, created by the first Awake with capacity 4. It stays null until a
	/// board wakes, so the static methods need at least one board to have woken.
	/// </summary>
	public static List<StadiumScoreBoard> allBoards;
	public Image yourFlag;
	public Text yourName, yourScore, yourOvers, yourPlayer, yourPlayerStatus;
	public Image oppFlag;
	public Text oppName, oppScore, oppOvers, oppPlayer, oppPlayerStatus;

	public Image bgHawk;
	public GameObject blast, decisionPending, notRunOut, runOut;

	private Animator _blastAni, _decisionAni, _notOutAni, _outAni;

	void Awake() {
		if (allBoards == null) {
			allBoards = new List<StadiumScoreBoard>(4);
			allBoards.Add (this);
		} else {
			allBoards.Add (this);
		}
	}

	/// <summary>
	/// Destroying a board removes only that board from the registry, so the remaining boards keep
	/// receiving updates.
	/// </summary>
	void OnDestroy() {
		if (allBoards != null) {
			allBoards.Remove (this);
		}
	}

	/// <summary>
	/// Writes names, flags, scores and overs, then labels the player rows from isBatting: true
	/// shows your batsman against their bowler, and false swaps the roles.
	/// </summary>
	public void set(Team yourTeam, Team oppTeam, string yourScore, string oppScore, string yourOvers, string oppOvers, bool isBatting) {
		yourFlag.sprite = yourTeam.flag;
		yourName.text = yourTeam.teamName;
		oppName.text = oppTeam.teamName;
		oppFlag.sprite = oppTeam.flag;

		this.yourScore.text = yourScore;
		this.oppScore.text = oppScore;

		this.yourOvers.text = yourOvers;
		this.oppOvers.text = oppOvers;

		if (isBatting) {
			yourPlayerStatus.text = "BATSMAN";
			oppPlayerStatus.text = "BOWLER";
			// A null current player leaves the previous name in place while the status label still
			// changes.
			if (yourTeam.currentBatsman != null) {
				this.yourPlayer.text = yourTeam.currentBatsman.info.name;
			}
			if (oppTeam.currentBowler != null) {
				this.oppPlayer.text = oppTeam.currentBowler.info.name;
			}
		} else {
			yourPlayerStatus.text = "BOWLER";
			oppPlayerStatus.text = "BATSMAN";
			if (yourTeam.currentBowler != null) {
				this.yourPlayer.text = yourTeam.currentBowler.info.name;
			}
			if (oppTeam.currentBatsman != null) {
				this.oppPlayer.text = oppTeam.currentBatsman.info.name;
			}

		}

	}

	/// <summary>
	/// Resets the overlay by hiding the background image and deactivating all four animated
	/// objects.
	/// </summary>
	public void DisableHawkEyeElement() {
		bgHawk.GetComponent<Image>().enabled = false;

		blast.SetActive (false);
		decisionPending.SetActive (false);
		runOut.SetActive (false);
		notRunOut.SetActive (false);
	}

	public void ShowBlastAnimation() {
		blast.SetActive (true);
		blast.GetComponent<Animator> ().SetTrigger (AnHash.isBlastAni);
	}

	public void ShowDecisionAnimation() {
		decisionPending.SetActive (true);
		decisionPending.GetComponent<Animator> ().SetTrigger (AnHash.isDecisionPending);
	}

	/// <summary>
	/// Deactivates blast and pending so only the verdict animation stays visible;
	/// ShowNotOutAnimation does the same for the not-out verdict.
	/// </summary>
	public void ShowOutAnimation() {
		runOut.SetActive (true);
		blast.SetActive (false);
		decisionPending.SetActive (false);
		runOut.GetComponent<Animator> ().SetTrigger (AnHash.isOutAni);
	}

	public void ShowNotOutAnimation() {
		notRunOut.SetActive (true);
		blast.SetActive (false);
		decisionPending.SetActive (false);
		notRunOut.GetComponent<Animator> ().SetTrigger (AnHash.isNotOutAni);
	}

	public void ShowHawkEyeScreen() {
		bgHawk.GetComponent<Image>().enabled = true;
		Debug.LogWarning ("Active Stadium", this);
	}

	#region Static Methods
	/// <summary>
	/// Unlike the overlay methods, this updates every registered board, including inactive ones, so
	/// a board shows current data once it is enabled.
	/// </summary>
	public static void setScoreBoard(Team yourTeam, Team oppTeam, string yourScore, string oppScore, string yourOvers, string oppOvers, bool isBatting) {
		foreach (StadiumScoreBoard b in allBoards) {
			b.set (yourTeam, oppTeam, yourScore, oppScore, yourOvers, oppOvers, isBatting);
		}
	}

	public static void DecisionScreenHawk() {
		foreach (StadiumScoreBoard b in allBoards) {
			// Inactive boards are skipped, so their overlay state stays as it was.
			if (b.gameObject.activeInHierarchy) {
				b.ShowHawkEyeScreen ();
			}
		}
	}

	public static void BlastHawk() {
		foreach (StadiumScoreBoard b in allBoards) {
			if (b.gameObject.activeInHierarchy) {
				b.ShowBlastAnimation ();
			}
		}
	}

	public static void DecisionPendingScreenHawk() {
		foreach (StadiumScoreBoard b in allBoards) {
			if (b.gameObject.activeInHierarchy) {
				b.ShowDecisionAnimation ();
			}
		}
	}

	public static void OutDecisionScreenHawk() {
		foreach (StadiumScoreBoard b in allBoards) {
			if (b.gameObject.activeInHierarchy) {
				b.ShowOutAnimation ();
			}
		}
	}

	public static void NotOutDecisionScreenHawk() {
		foreach (StadiumScoreBoard b in allBoards) {
			if (b.gameObject.activeInHierarchy) {
				b.ShowNotOutAnimation ();
			}
		}
	}

	public static void HideDecisionScreenHawk() {
		foreach (StadiumScoreBoard b in allBoards) {
			if (b.gameObject.activeInHierarchy) {
				b.DisableHawkEyeElement ();
			}
		}
	}
	#endregion
}
