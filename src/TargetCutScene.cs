/*
 * Shows the chase-target screen between innings. StartCutScene claims the cut-scene camera, resets
 * the counter and fills the screen through loadTargetScreen. UpdateCutScene ends the scene once
 * counter passes 5; within this class only nextButton sets it that high, so the screen stays up
 * until that button is pressed. EndCutScene fires the exit trigger, releases the camera and hides
 * the animated panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetCutScene : CutScene
{
	public static TargetCutScene instance;
	public GameObject cam;
	public Image[] flags;
	public Image[] mpFlagsBG;
	public Text target;

	public Table4x3TargetSummary[] miniScoreCards;
	public GameObject targetScreen;
	public Animator animator;

	private float counter;
	private bool deactivating;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		cutSceneEnded = false;
		canFinishCutScene = false;
	}

	public override void StartCutScene()
	{
		cutSceneEnded = false;
		CamManager.cm.activateCutSceneCam(cam);
		counter = 0;
		targetScreen.SetActive(true);
		loadTargetScreen();
	}

	public override void UpdateCutScene()
	{
		if (counter > 5)
		{
			cutSceneEnded = true;	
		}
	}

	public override void EndCutScene()
	{
		animator.SetTrigger(AnHash.Going);
		CamManager.cm.deactivateCutSceneCam(cam);
		hasShownCutScene = true;
		animator.gameObject.SetActive(false);
	}

	public override void resetCutscene()
	{
		UnityEngine.Debug.Log("TargetCutScene: resetCutscene()");
		cutSceneEnded = true;
		hasShownCutScene = false;
	}

	private IEnumerator deactivateInFewSeconds()
	{
		deactivating = true;
		yield return new WaitForSeconds(2);
		animator.gameObject.SetActive(false);
		deactivating = false;
	}
	
	private IEnumerator<float> _deactivateInFewSeconds()
	{
		deactivating = true;
		yield return MEC.Timing.WaitForSeconds(2);
		animator.gameObject.SetActive(false);
		deactivating = false;
	}

	public void nextButton()
	{
		SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
		// 7 is above the threshold of 5 checked in UpdateCutScene, so the scene ends on its next
		// update.
		counter = 7;
	}
	
	public void loadTargetScreen()
	{
		AdSystem.instance.atAdSpot("Target" + AdSystem.modeSuffix(), true);
		// The first card shows the innings just played; the second gets a new Innings built for
		// yourTeam against opponentTeam.
		miniScoreCards[0].update(Match.mmd.currentInnings, false);
		miniScoreCards[1].update(new Innings(Match.mmd.yourTeam, Match.mmd.opponentTeam, 0), true);
		flags[0].sprite = Match.mmd.yourTeam.flag;
		flags[1].sprite = Match.mmd.opponentTeam.flag;
		// Multiplayer matches tint the flag backgrounds with the team colours from LoadGameScenes;
		// otherwise both are set to white.
		if (Match.mmd.isMultiplayerMatch)
		{
			mpFlagsBG[0].color = LoadGameScenes.instance.mpYourTeamBgColor;
			mpFlagsBG[1].color = LoadGameScenes.instance.mpOppoTeamBgColor;
		}
		else
		{
			mpFlagsBG[0].color = Color.white;
			mpFlagsBG[1].color = Color.white;
		}

        // If building the wickets part throws, the line is rebuilt without it; a target of 150 in
        // 20 overs then reads "... NEEDS 150 RUNS IN 20 OVERS".
        try
        {
            target.text = Match.mmd.yourTeam.fullName.ToUpper() + " NEEDS " + Match.mmd.target + 
                          " RUNS IN " + Match.mmd.noOfOvers.ToString() + " OVERS WITH " + Match.mmd.powers.displayAvailableWickets() + " WICKETS";
        }
        catch
        {
            target.text = Match.mmd.yourTeam.fullName.ToUpper() + " NEEDS " + Match.mmd.target +
                          " RUNS IN " + Match.mmd.noOfOvers.ToString() + " OVERS";
        }
	}


	[Serializable]
	public class TeamTargetView
	{
		public Image flag;
		public Text[] titleMsg;
		public Text player1col1,player2col1,player3col1,player1col2,player2col2,player3col2;

		/// <summary>
		/// Fills the three title slots from title and blanks any slot past its length. The player
		/// columns read indices 0 to 2, so each player array needs at least three entries.
		/// </summary>
		public void setDetails(Team t, string[] title, string[] playerCol1, string[] playerCol2)
		{
			flag.sprite = t.flag;
			for (int i = 0; i < 3; i++)
			{
				if (i < title.Length)
				{
					titleMsg[i].text = title[i];
				}
				else
				{
					titleMsg[i].text = "";
				}
				
			}
			
			player1col1.text = playerCol1[0];
			player2col1.text = playerCol1[1];
			player3col1.text = playerCol1[2];
			player1col2.text = playerCol2[0];
			player2col2.text = playerCol2[1];
			player3col2.text = playerCol2[2];
		}
	}
}
