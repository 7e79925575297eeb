/*
 * Handles navigation between the custom tour menu screens and tracks the active one in
 * currentlyVisibleScreen. showScreen hides the old screen and shows the new one. It then runs
 * setup that depends on the new screen and, for some screens, on the one that came before.
 * loadTourMode rebuilds the default series config order and picks the first series that is neither
 * completed nor locked, which decides between the dashboard and match selection. Button handlers
 * play the click sound when sound is on, then route through showScreen or hand control back to
 * LoadGameMenu; back dispatches on the current screen.
 */
using System;
using UnityEngine;

public class CustomTourUI : MonoBehaviour
{
	public static CustomTourUI instance;

	public GameObject teamSelectionScreen;

	public GameObject seriesSettingsScreen;

	public GameObject tourDashboardScreen;

	public GameObject matchSelectionScreen;

	public GameObject matchSettingScreen;

	public CustomTourDashboard tourDashboard;

	public GameObject currentlyVisibleScreen;

	/// <summary>
	/// Hides four of the five screens at startup; matchSettingScreen keeps whatever state it has in
	/// the scene.
	/// </summary>
	private void Awake()
	{
		instance = this;
		teamSelectionScreen.SetActive(value: false);
		seriesSettingsScreen.SetActive(value: false);
		tourDashboardScreen.SetActive(value: false);
		matchSelectionScreen.SetActive(value: false);
	}

	public void showScreen(GameObject showscreen)
	{
		// Remembers the outgoing screen. When no screen is showing it falls back to the incoming
		// one, so the "came from" checks below compare against the new screen itself.
		GameObject gameObject = currentlyVisibleScreen;
		if (gameObject == null)
		{
			gameObject = showscreen;
		}
		if (currentlyVisibleScreen)
		{
			MyDebug._log("currentlyVisible screen in show screen Custom Tour   ====", currentlyVisibleScreen.name);
			currentlyVisibleScreen.gameObject.SetActive(value: false);
		}
		currentlyVisibleScreen = showscreen;
		currentlyVisibleScreen.SetActive(value: true);
		if (currentlyVisibleScreen == teamSelectionScreen)
		{
			// Team selection always forces full game mode. Arriving from series settings re-shows
			// the player models that series settings hid.
			Match.mmd.gameMode.mode = Mode.FULLGAME;
			if (gameObject == seriesSettingsScreen)
			{
				LoadGameMenu.instance.ma.showPlayers();
			}
		}
		else
		{
			if (currentlyVisibleScreen == seriesSettingsScreen)
			{
				// The selected IDs index into LoadGameMenu's team array. The tour is set up with
				// the chosen team names before the series settings view is generated.
				Match.mmd.yourTeam = LoadGameMenu.instance.teamDataArray[TeamSelectionScreen.instance.yourTeamSelectedID];
				Match.mmd.opponentTeam = LoadGameMenu.instance.teamDataArray[TeamSelectionScreen.instance.opponentTeamSelectedID];
				LoadGameMenu.instance.ma.hidePlayers();
				CustomTourManager.ctm.setupTeamInTour(Match.mmd.yourTeam.teamName, Match.mmd.opponentTeam.teamName);
				CustomTourSeriesSettings.instance.generateView();
				return;
			}
			if (currentlyVisibleScreen == tourDashboardScreen)
			{
				// Leaving match selection for the dashboard clears its old list elements first.
				if (gameObject == matchSelectionScreen && CustomTourMatchSelection.instance != null)
				{
					CustomTourMatchSelection.instance.ClearOldElement();
				}
				tourDashboard.showDashboard();
				return;
			}
			if (currentlyVisibleScreen == matchSettingScreen)
			{
				Debug.Log("matchSettingScreen ====");
				if (SeriesMatchSettings.instance != null)
				{
					SeriesMatchSettings.instance.Show();
				}
				return;
			}
			if (currentlyVisibleScreen == matchSelectionScreen)
			{
				// Coming back from match settings reapplies the selected series' match settings
				// and moves the preview players away.
				if (gameObject == matchSettingScreen)
				{
					CustomTourManager.ctm.setupMatchSettings(CustomTourManager.ctm.selectedSeries);
					SeriesMatchSettings.instance.resetPlayers();
				}
				// The match list is rebuilt with totalMatches entries, except when arriving from
				// the dashboard, where the existing list is kept.
				if (gameObject != tourDashboardScreen)
				{
					CustomTourMatchSelection.instance.InitializeList(CustomTourManager.ctm.selectedSeries.totalMatches);
				}
			}
		}
	}

	public void loadMatchSelection()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		showScreen(matchSelectionScreen);
	}

	public void loadmatchSettings()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		showScreen(matchSettingScreen);
	}

	public void loadSeriesSettings()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		showScreen(seriesSettingsScreen);
	}

	public void loadTourMode(bool calledFromGameScene)
	{
		// Clearing the current screen lets the fallback check at the end tell whether any branch
		// showed a screen.
		currentlyVisibleScreen = null;
		try
		{
			// Each config is stored at its own orderIndex, so configs with indices 2, 0 and 1 land
			// in slots 2, 0 and 1. An index outside the array throws; the exception is only
			// logged, and the remaining configs are not copied.
			CustomTourManager.ctm.defaultCustomSeriesConfig = new CustomSeriesConfig[MlAppConfig.config.customSeriesConfig.Length];
			for (int i = 0; i < MlAppConfig.config.customSeriesConfig.Length; i++)
			{
				CustomTourManager.ctm.defaultCustomSeriesConfig[MlAppConfig.config.customSeriesConfig[i].orderIndex] = MlAppConfig.config.customSeriesConfig[i];
			}
		}
		catch (IndexOutOfRangeException)
		{
			Debug.LogError("SOME ISSUE IN SERIES CONFIG ");
		}
		if (CustomTourManager.ctm.customTour != null)
		{
			CustomTourManager.ctm.isUserPlayingCustomTour = true;
			// Returning from a game whose series is completed goes straight to the dashboard and
			// keeps selectedSeries as it is.
			if (calledFromGameScene && CustomTourManager.ctm.selectedSeries.isCompleted)
			{
				showScreen(tourDashboardScreen);
				return;
			}
			CustomTourManager.ctm.selectedSeries = null;
			if (CustomTourManager.ctm.customTour.customSeries != null)
			{
				if (CustomTourManager.ctm.customTour.customSeries.Length != 0)
				{
					for (int j = 0; j < CustomTourManager.ctm.customTour.customSeries.Length; j++)
					{
						// The first series that is neither completed nor locked becomes selected.
						// Test-match series look up teams with the test-team lookup, and other
						// series use the normal one.
						if (!CustomTourManager.ctm.customTour.customSeries[j].isCompleted && !CustomTourManager.ctm.customTour.customSeries[j].isLocked)
						{
							CustomTourManager.ctm.selectedSeries = CustomTourManager.ctm.customTour.customSeries[j];
							if (CustomTourManager.ctm.selectedSeries.gameMode == GameMode.testMatchCT)
							{
								Match.mmd.yourTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
								Match.mmd.opponentTeam = AllTeamData.atd.getTestTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
							}
							else
							{
								Match.mmd.yourTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.yourTeam);
								Match.mmd.opponentTeam = AllTeamData.atd.getTeamFromShortName(CustomTourManager.ctm.customTour.oppTeam);
							}
							// A series whose match setup is done opens match selection with that
							// series' game mode; otherwise the dashboard is shown.
							if (CustomTourManager.ctm.customTour.customSeries[j].matchSetupCompleted)
							{
								Match.mmd.gameMode = CustomTourManager.ctm.selectedSeries.gameMode;
								loadMatchSelection();
								break;
							}
							showScreen(tourDashboardScreen);
							break;
						}
					}
					MyDebug._log("CustomTourManager.ctm.customTour.isCompleted", CustomTourManager.ctm.customTour.isCompleted);
					// A completed tour shows the dashboard even when no series was selected.
					if (CustomTourManager.ctm.customTour.isCompleted)
					{
						showScreen(tourDashboardScreen);
					}
				}
				// If nothing above showed a screen, for example when every series is completed or
				// locked but the tour is not, the dashboard is shown.
				if (currentlyVisibleScreen == null)
				{
					MyDebug._log("SHOWING FALLBACK SCREEN");
					showScreen(tourDashboardScreen);
				}
			}
		}
		else
		{
			// With no saved tour an empty one is created, and no screen is shown here.
			CustomTourManager.ctm.customTour = new CustomTour();
		}
	}

	public void goToTourDashBoard()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		// Acts only from series settings. setupSeries runs first; the dashboard opens only if the
		// tour has at least one series, and a null or empty series array shows the same warning.
		if (currentlyVisibleScreen == seriesSettingsScreen)
		{
			if (CustomTourSeriesSettings.instance != null)
			{
				CustomTourSeriesSettings.instance.setupSeries();
			}
			if (CustomTourManager.ctm.customTour.customSeries != null)
			{
				if (CustomTourManager.ctm.customTour.customSeries.Length != 0)
				{
					showScreen(tourDashboardScreen);
					return;
				}
				ModalPanel.Instance().Alert("Warning", "Please select at least one series to start a tour", delegate
				{
				}, "OK");
			}
			else
			{
				ModalPanel.Instance().Alert("Warning", "Please select at least one series to start a tour", delegate
				{
				}, "OK");
			}
		}
	}

	public void backFromTeamSelection()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		if (TeamSelectionScreen.instance != null)
		{
			// Both team pans go back to index 0 before the menu takes over.
			TeamSelectionScreen.instance.ssvYourTeam.selectedPanID = 0;
			TeamSelectionScreen.instance.ssvOpponentTeam.selectedPanID = 0;
		}
		// Leaving team selection exits the tour completely: LoadGameMenu is told the exit came
		// from series, the playing flag is cleared, and quick mode is restored.
		LoadGameMenu.instance.backFromCustomTour(fromSeries: true);
		currentlyVisibleScreen.SetActive(value: false);
		CustomTourManager.ctm.isUserPlayingCustomTour = false;
		Match.mmd.gameMode = GameMode.quick;
	}

	public void backFromSeriesSettings()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		currentlyVisibleScreen.SetActive(value: false);
		LoadGameMenu.instance.backToTeamSel();
	}

	public void backFromDashboard()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		currentlyVisibleScreen.SetActive(value: false);
		LoadGameMenu.instance.backFromCustomTour(fromSeries: false);
		CustomTourManager.ctm.isUserPlayingCustomTour = false;
		// Leaving the dashboard also drops the selected series along with the playing flag.
		CustomTourManager.ctm.selectedSeries = null;
	}

	public void backFromMatchSettings()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		// The preview players are parked and the render view hidden before the dashboard appears.
		SeriesMatchSettings.instance.resetPlayers();
		showScreen(tourDashboardScreen);
	}

	public void backFromMatchSelection()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		showScreen(tourDashboardScreen);
	}

	public void defeatSeries()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		CustomTourManager.ctm.deleteSeriesData(CustomTourManager.ctm.selectedSeries);
	}

	public void resetTour()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		CustomTourManager.ctm.deleteCompleteTour();
	}

	public void startNewTour()
	{
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
		CustomTourManager.ctm.startNewTourWithoutPopup();
	}

	public void back()
	{
		// Game mode is reset to quick before dispatching, even when the back press stays inside
		// the tour.
		if (Match.mmd != null)
		{
			Match.mmd.gameMode = GameMode.quick;
		}
		MyDebug._log("currentlyVisibleScreen.....", currentlyVisibleScreen);
		if (currentlyVisibleScreen == teamSelectionScreen)
		{
			backFromTeamSelection();
		}
		else if (currentlyVisibleScreen == seriesSettingsScreen)
		{
			backFromSeriesSettings();
		}
		else if (currentlyVisibleScreen == tourDashboardScreen)
		{
			backFromDashboard();
		}
		else if (currentlyVisibleScreen == matchSettingScreen)
		{
			backFromMatchSettings();
		}
		else if (matchSelectionScreen)
		{
			// Overlays close from the top down: first an open modal over the edit screen, then the
			// edit screen, then player customization. Only when none of these is open does the
			// view return to the dashboard.
			if (PlayerCustomization.pc.editScreen.activeSelf)
			{
				if (ModalPanel.Instance().modalPanelObject.activeSelf)
				{
					SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
					ModalPanel.Instance().ClosePanel();
				}
				else
				{
					PlayerCustomization.pc.hideEditScreen();
				}
			}
			else if (LoadGameMenu.instance.playerCustomisationScreen.gameObject.activeSelf)
			{
				PlayerCustomization.pc.back();
			}
			else
			{
				backFromMatchSelection();
			}
		}
	}
}
