/*
 * Runs the pre-match squad screen. showSquadScreen fills two rows of EditPlayerBtn from
 * Match.mmd's two teams, highlights the selected row, and stores the caller's flags and
 * continuation action. showEditScreen passes selectedPlayer to EditPlayerScreen. hideEditScreen
 * rebuilds the squad screen with backfromEditScreen set to true, so the earlier selection stays
 * highlighted. back and next move to the previous or following menu based on the stored flags and
 * the WTC mode, and next forwards loadGameAction to the stadium selection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PlayerCustomization : MonoBehaviour {

	public static PlayerCustomization pc;

	public GameObject editScreen;
	public GameObject squadScreen;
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
	public bool calledFromTournamentMode;
	public bool calledFromCustomTour;

	void Start () {
		// The static pc is set in Start, not Awake, so other scripts can use it only after this
		// Start has run. Each row is initialised with MyAwake before any refreshData call.
		pc = this;

		for (int i = 0; i < yourteam.Length; i++) {
			yourteam [i].MyAwake ();
		}

		for (int i = 0; i < oppteam.Length; i++) {
			oppteam [i].MyAwake ();
		}
	}

	#region SHOW SQUAD SCREEN
	public void showSquadScreen(bool calledFromTournamentMode, bool calledFromCustomTour, UnityAction action, bool backfromEditScreen){
		// The caller's flags and action are kept in fields so that back, next and the return from
		// the edit screen can reuse them.
		loadGameAction = action;
		this.calledFromTournamentMode = calledFromTournamentMode;
		this.calledFromCustomTour = calledFromCustomTour;
		MyDebug._log ("SHOW  calledFromCustomTour =====", this.calledFromCustomTour);

		yourTeam = Match.mmd.yourTeam;
		oppoTeam = Match.mmd.opponentTeam;

		squadScreen.SetActive (true);


		yourteamName.text = Match.mmd.yourTeam.teamName.ToUpper () + " - PLAYING XI";
		oppoTeamName.text = Match.mmd.opponentTeam.teamName + " - PLAYING XI";

		yourteamFlag.sprite = Match.mmd.yourTeam.flag;
		oppoTeamFlag.sprite = Match.mmd.opponentTeam.flag;

		// Every row is reset to the deselected bar before one is highlighted below. Row i is bound
		// with its index and its team.
		for (int i = 0; i < yourteam.Length; i++) {
			yourteam [i].baseBar.sprite = barDeselect;
			yourteam [i].refreshData (i, yourTeam);
		}

		for (int i = 0; i < oppteam.Length; i++) {
			oppteam [i].baseBar.sprite = barDeselect;
			oppteam [i].refreshData (i, oppoTeam);
		}


		//on start up select the first one
		if (!backfromEditScreen) {
			// On a fresh entry, the first row of your team is always selected.
			yourteam [0].baseBar.sprite = barSelect;
			selectedPlayer = yourteam [0];
		} else {
			// On a return from the edit screen, selectedPlayer must already be set. Its team name
			// picks the array and its index picks the row.
			if (selectedPlayer.team.teamName == Match.mmd.yourTeam.teamName) {
				yourteam [selectedPlayer.index].baseBar.sprite = barSelect;
			} else {
				oppteam [selectedPlayer.index].baseBar.sprite = barSelect;
			}
		}
	}
	#endregion

	#region SHOW EDIT SCREEN
	public void showEditScreen(){

		// When the model customization test flag is on, this method does nothing.
		if (!TestingManager.enableModelCustomizationScreen) {
			if (Prefences.p.IsSoundActive()) {
				LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
			}
			if(selectedPlayer == null)return;


			squadScreen.SetActive(false);
			editScreen.SetActive (true);

			// The player's country is compared with your team's name. A player whose country does
			// not match is edited as part of the opponent team.
			if (Match.mmd.yourTeam.teamName == selectedPlayer.p.country) {
				EditPlayerScreen.eps.show (selectedPlayer, yourTeam);
			} else {
				EditPlayerScreen.eps.show (selectedPlayer, oppoTeam);
			}
		}
	}


	//testing only
	public void disableModelCustomization(){
		TestingManager.instance.handleModelCustomization ();
	}
	#endregion

	#region Back from Edit SCREEN
	public void hideEditScreen(){

		// In model customization test mode, the squad screen is reactivated without rebuilding it.
		if (TestingManager.enableModelCustomizationScreen) {
			squadScreen.SetActive (true);
			return;
		}

		if (Prefences.p.IsSoundActive()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		// Passes the stored state back unchanged, with true so the current selection stays
		// highlighted.
		pc.showSquadScreen(calledFromTournamentMode, calledFromCustomTour, loadGameAction, true);
		squadScreen.SetActive(true);
		editScreen.SetActive (false);
	}
	#endregion

	#region Back from SQUAD SCREEN
	public void back(){
		// Leaving the squad screen clears the team-edited flag in CustomizePlayerData.
		CustomizePlayerData.cpd.isTeamEdited = false;
		if (Prefences.p.IsSoundActive()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		MyDebug._log ("calledFromTournamentMode bACK==== ", calledFromTournamentMode);
		LoadGameMenu.instance.playerCustomisationScreen.gameObject.SetActive (false);

		// WTC mode takes priority over the tournament and custom tour flags. If none of them
		// apply, the user goes back to team selection.
		if (WTCManager.instance.isUserPlayingWTCMode) {
			LoadGameMenu.instance.currentlyVisible=LoadGameMenu.instance.wtcScreen;
			WTCScreensHandler.instance.matchSelectionScreen.SetActive (true);
			WTCScreensHandler.instance.SeriesSelectionScreen.SetActive (false);
		} else {
			if (calledFromTournamentMode) {
				LoadGameMenu.instance.currentScreen = LoadGameMenu.instance.tournamentModeScreen.ToString();
				LoadGameMenu.instance.currentlyVisible = LoadGameMenu.instance.tournamentModeScreen;
			} else if(calledFromCustomTour) {
				LoadGameMenu.instance.currentScreen = LoadGameMenu.instance.customTourScreen.ToString();
				LoadGameMenu.instance.currentlyVisible = LoadGameMenu.instance.customTourScreen;
			}else{
				LoadGameMenu.instance.backToTeamSel ();
			}
		}
	}
	#endregion

	#region Next Button CLick EVENT
	public void next(){
		MyDebug._log ("called from custom tour  Next ====", calledFromCustomTour);
		if (Prefences.p.IsSoundActive()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}

		LoadGameMenu.instance.playerCustomisationScreen.gameObject.SetActive (false);

		// The tournament and custom tour flags are checked before WTC mode. Each of these routes
		// opens the stadium selection with loadGameAction, and any other case goes to the game
		// settings.
		if (calledFromTournamentMode || calledFromCustomTour) {
			MyDebug._log ("Inside showing statdium");
			if (StadiumSelectionScreen.instance != null) {
				MyDebug._log ("Inside showing statdium11");
				if (!StadiumSelectionScreen.instance.gameObject.activeSelf) {
					MyDebug._log ("Inside showing statdium22");
					StadiumSelectionScreen.instance.gameObject.SetActive (true);
				}
			}
			LoadGameMenu.instance.loadStadiumSelectScreen (loadGameAction);
		} else if (WTCManager.instance.isUserPlayingWTCMode) {
			MyDebug._log ("Inside showing statdium");

			if (StadiumSelectionScreen.instance != null) {
				MyDebug._log ("Inside showing statdium11");

				if (!StadiumSelectionScreen.instance.gameObject.activeSelf) {
					MyDebug._log ("Inside showing statdium22");
					StadiumSelectionScreen.instance.gameObject.SetActive (true);
				}
				// The current match of the selected WTC series is marked active, but only when a
				// stadium screen instance exists.
				WTCManager.instance.wtcTour.selectedSeries.seriesMatches[WTCManager.instance.wtcTour.selectedSeries.currentMatchIndex].isActive=true;
			}
			LoadGameMenu.instance.loadStadiumSelectScreen (loadGameAction);
		} else {
			LoadGameMenu.instance.playerCustomisationScreen.gameObject.SetActive (false);
			LoadGameMenu.instance.loadGameSetting ();
		}

	}
	#endregion



	#region Squad Screen

	#region Show edit Squad Screen
	/// <summary>
	/// Opens editTeamScreen, yet fills EditPlayerScreen for selectedPlayer. The team is chosen in
	/// the same way as in showEditScreen.
	/// </summary>
	public void showEditSquadScreen(){
		if (Prefences.p.IsSoundActive()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		if(selectedPlayer == null)return;


		squadScreen.SetActive(false);
		editTeamScreen.SetActive (true);

		if (Match.mmd.yourTeam.teamName == selectedPlayer.p.country) {
			EditPlayerScreen.eps.show (selectedPlayer, yourTeam);
		} else {
			EditPlayerScreen.eps.show (selectedPlayer, oppoTeam);
		}
	}
	#endregion

	#region Edit Team SCREEN
	public void showTeamEditScreen(){
		Debug.Log ("Edit Team Screen =====");
		squadScreen.SetActive (false);
		editTeamScreen.SetActive (true);

		yourName.text = Match.mmd.yourTeam.teamName.ToUpper() + " - PLAYING XI";
		reservedName.text =Match.mmd.yourTeam.teamName.ToUpper() + " - RESERVE";

		yourteamFlag.sprite = Match.mmd.yourTeam.flag;

		Debug.Log(  "yourteam.Length"+Match.mmd.yourTeam.rosterPlayerInfos.Length);
		Debug.Log(  "yourteam.Length"+yourteam.Length);
		// Only your team is bound here, one row per entry in editTeam.
		for (int i = 0; i < editTeam.Length; i++) {
			editTeam [i].refreshData (i, yourTeam);
		}

	}
	#endregion
	#endregion

	#region SQUAD SCREEN
	[Header("SQUAD SCREEN")]
	public GameObject editTeamScreen;

	public Text yourName;
	public Text reservedName;

	public Image teamFlag;

	public EditPlayerBtn[] editTeam;


	#endregion
}
