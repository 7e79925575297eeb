/*
 * Squad screen for PvP matches. pvpshowSquadScreen binds both rows of EditPlayerBtn to Match.mmd's
 * teams, shows the names and profile pictures from PvP matchmaking, and then calls
 * PVPFixture.ModifyPvpPlayerInfo. next either starts a play-again from MatchSummary or opens the
 * stadium selection. backOfTeamsToDashBoardScreen asks the user to confirm a forfeit before
 * returning to the dashboard.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class PvpPlayerCustomization : MonoBehaviour {

	public static PvpPlayerCustomization pc;

	public EditPlayerBtn selectedPlayer;

	public EditPlayerBtn[] yourteam;
	public EditPlayerBtn[] oppteam;

	public Text yourteamName;
	public Text oppoTeamName;

	public Image yourteamFlag;
	public Image oppoTeamFlag;

	private Team yourTeam;
	private Team oppoTeam;

	public Sprite barSelect;
	public Sprite barDeselect;

	public UnityAction loadGameAction;

	public GameObject yourTeamProfileImage;
	public GameObject oppoProfileImage;
	void Awake () {
		// The static pc is set in Awake, so it is available before any Start runs.
		pc = this;
	}

	void Start () {

		for (int i = 0; i < yourteam.Length; i++) {
			yourteam [i].MyAwake ();
		}

		for (int i = 0; i < oppteam.Length; i++) {
			oppteam [i].MyAwake ();
		}
	}

	#region Next Button CLick EVENT
	public void next(){



		// In PvP mode with a MatchSummary present, next only handles play-again and returns early,
		// with no sound and no stadium screen. If isPvpPlayAgain is false, nothing happens.
		if(PvPManager.instance.isUserPlayingPvPMode && MatchSummary.ms != null)
		{
			if(MatchSummary.ms.isPvpPlayAgain)
			{
			   MatchSummary.ms.ClickPlayAgain();
				// The flag is cleared before the scene loads, so a later press does not start
				// another replay.
				MatchSummary.ms.isPvpPlayAgain=false;
			    ScreenManager.sm.LoadGameScene("GameSceneG");
			}
			return;
		}

		if (Prefences.p.IsSoundActive()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}

		// Outside PvP mode, next only plays the button sound.
		if(PvPManager.instance.isUserPlayingPvPMode)
		{
			print("StadiumScreen");
			PvPMatchMaking.inst.pvpMatchFixtureScreen.gameObject.SetActive(false);
			LoadPvPDashBoardScreen.inst.currentScreen=screenName.NONE;
			LoadGameMenu.instance.loadStadiumSelectScreen (loadGameAction);
		}
	}
	#endregion
	public void pvpshowSquadScreen(){

		print("Enter here");
		yourTeam = Match.mmd.yourTeam;
		oppoTeam = Match.mmd.opponentTeam;

		for (int i = 0; i < yourteam.Length; i++) {
			yourteam [i].refreshData (i,yourTeam);
		}

		for (int i = 0; i < oppteam.Length; i++) {
			oppteam [i].refreshData (i, oppoTeam);
		}

		yourteamName.text = PvPMatchMaking.inst.userNameText.text;
		oppoTeamName.text = PvPMatchMaking.inst.oppoNameText.text;
		yourTeamProfileImage.GetComponent<Image>().sprite = PvPManager.instance.userProfilePic;
		oppoProfileImage.GetComponent<Image>().sprite = PvPManager.instance.oppoProfilePic;

		// Runs after the rows have been bound to both teams.
		PVPFixture.instance.ModifyPvpPlayerInfo ();

	}

		public void backOfTeamsToDashBoardScreen()
	{
			// Confirming branches on the active scene. GameSceneG goes to the dashboard through
			// the result screen. MainMenu shows the dashboard panel and sends an analytics event.
			// Any other scene does nothing.
			ModalPanel.Instance().Choice("YOUR MATCH WILL BE FORFEITED AND REWARDS GIVEN TO OPPONENT.\nDO YOU WANT TO PROCEED?", "QUIT MATCH", delegate { 

				if(SceneManager.GetActiveScene().name.Equals("GameSceneG"))
				{
				    PvPMatchMaking.inst.pvpMatchFixtureScreen.gameObject.SetActive(false);
				    PvpResultScreen.instance.GoToDashboard();
				}
				else if(SceneManager.GetActiveScene().name.Equals("MainMenu"))
				{
					PvPMatchMaking.inst.pvpMatchFixtureScreen.gameObject.SetActive(false);
					LoadPvPDashBoardScreen.inst.pvpDashboardScreen.SetActive(true);
					LoadPvPDashBoardScreen.inst.currentScreen=screenName.NONE;

					//Analytics
					Debug.LogError("matchmaking back button Events call");
					AnalyticsEventSystem.instance.PvPEpicCareer_Homescreen("Loaded",
						                                                  PvPManager.instance.gameData.metadata.wallet.coins,
						                                                  PvPManager.instance.gameData.userProfile.stars,
						                                                  EnergySystemHandler.instance.energySystem.availableEnergy,
																		  PvPManager.instance.isUserInstallByReferral,false);
			}
		
				
			},delegate{
				
				// Choosing NO only closes the modal and leaves the fixture screen open.
				ModalPanel.Instance().ClosePanel();
	
			}, "YES", "NO");
		
	}

}
