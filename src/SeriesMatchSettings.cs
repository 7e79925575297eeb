/*
 * Builds the match settings panel for the selected custom tour series and shows both captains as
 * posed 3D previews. Show fills the difficulty names, builds the over, difficulty and mode button
 * rows from the current game mode, and then places the players. Each row's click callback stores
 * its choice on the selected series and plays the click sound when sound is on. resetPlayers moves
 * the previews away and hides the render texture view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SeriesMatchSettings : MonoBehaviour
{
	public static SeriesMatchSettings instance;

	public Text teamName;

	public HorizontalButtonsLayout overLayout;

	public HorizontalButtonsLayout difficultyLayout;

	public HorizontalButtonsLayout gameModeLayout;

	public Image teamImage;

	public Sprite spriteOff;

	public Font selectedFont;

	public Font normalFont;

	/// <summary>
	/// Filled only in Show, so generateView depends on Show having run first.
	/// </summary>
	private string[] diffModes;

	public Player p1;

	public Player p2;

	public Transform yourPlayerModelPlaceHolder;

	public Transform opponentPlayerModelPlaceHolder;

	private void Awake()
	{
		instance = this;
	}

	public void Show()
	{
		diffModes = new string[3]
		{
			"EASY",
			"MEDIUM",
			"HARD"
		};
		generateView();
		setPlayers(Match.mmd.yourTeam.teamName, Match.mmd.opponentTeam.teamName);
	}

	public void setPlayers(string yourTeamName, string oppoTeamName)
	{
		Debug.Log("SetPlayers custom tour ");
		// Two player objects are taken from the shared holder on every call.
		p1 = PlayerGOholder.pp.getPlayer();
		p2 = PlayerGOholder.pp.getPlayer();
		// The series config's mode name picks the test-team or the normal team lookup. Each
		// captain's model definition comes from the shared cache, keyed by the captain's key name.
		if (CustomTourManager.ctm.selectedSeries.config.gameMode == GameMode.testMatchCT.name)
		{
			playerSwitch(p1, AllTeamData.atd.getTestTeamFromShortName(yourTeamName).captainPlayerInfo.modelConfig, AllModelDefinations.amd.getModelDefination(AllTeamData.atd.getTestTeamFromShortName(yourTeamName).captainPlayerInfo.keyName, AllTeamData.atd.getTestTeamFromShortName(yourTeamName).captainPlayerInfo.modelConfig), AllTeamData.atd.getTestTeamFromShortName(yourTeamName).captainPlayerInfo.teamBadge);
			playerSwitch(p2, AllTeamData.atd.getTestTeamFromShortName(oppoTeamName).captainPlayerInfo.modelConfig, AllModelDefinations.amd.getModelDefination(AllTeamData.atd.getTestTeamFromShortName(oppoTeamName).captainPlayerInfo.keyName, AllTeamData.atd.getTestTeamFromShortName(oppoTeamName).captainPlayerInfo.modelConfig), AllTeamData.atd.getTestTeamFromShortName(oppoTeamName).captainPlayerInfo.teamBadge);
		}
		else
		{
			playerSwitch(p1, AllTeamData.atd.getTeamFromShortName(yourTeamName).captainPlayerInfo.modelConfig, AllModelDefinations.amd.getModelDefination(AllTeamData.atd.getTeamFromShortName(yourTeamName).captainPlayerInfo.keyName, AllTeamData.atd.getTeamFromShortName(yourTeamName).captainPlayerInfo.modelConfig), AllTeamData.atd.getTeamFromShortName(yourTeamName).captainPlayerInfo.teamBadge);
			playerSwitch(p2, AllTeamData.atd.getTeamFromShortName(oppoTeamName).captainPlayerInfo.modelConfig, AllModelDefinations.amd.getModelDefination(AllTeamData.atd.getTeamFromShortName(oppoTeamName).captainPlayerInfo.keyName, AllTeamData.atd.getTeamFromShortName(oppoTeamName).captainPlayerInfo.modelConfig), AllTeamData.atd.getTeamFromShortName(oppoTeamName).captainPlayerInfo.teamBadge);
		}
		PlayerRenderTextureMenu.prt.show();
		yourPlayerModelPlaceHolder = PlayerRenderTextureMenu.prt.idle1;
		opponentPlayerModelPlaceHolder = PlayerRenderTextureMenu.prt.idle2;
		// Both players are moved onto the render-texture idle anchors. Their animator transforms
		// are zeroed locally so each model sits exactly on its anchor.
		p1.transform.SetPositionAndRotation(yourPlayerModelPlaceHolder.position, yourPlayerModelPlaceHolder.rotation);
		p2.transform.SetPositionAndRotation(opponentPlayerModelPlaceHolder.position, opponentPlayerModelPlaceHolder.rotation);
		p1.animator.transform.localPosition = new Vector3(0f, 0f, 0f);
		p2.animator.transform.localPosition = new Vector3(0f, 0f, 0f);
		// Animator parameters are set both before and after the high-poly role is created, and
		// Update(1.5f) advances the animator by 1.5 seconds in one step.
		p1.animator.SetInteger(AnHash.WalkNumber, 6);
		p1.animator.SetTrigger(AnHash.Play_FreeAnimations);
		p1.playerRenderer.createHighPolyRole("Batsman0");
		p1.animator.SetInteger(AnHash.WalkNumber, 6);
		p1.animator.SetTrigger(AnHash.Play_FreeAnimations);
		p1.animator.Update(1.5f);
		p1.animator.speed = 1f;
		p1.playerRenderer.ShowDemobatInHand();
		// The opponent uses walk number 5 and a fielder role holding a ball; your captain uses 6
		// and a batsman role holding a bat.
		p2.animator.SetInteger(AnHash.WalkNumber, 5);
		p2.animator.SetTrigger(AnHash.Play_FreeAnimations);
		p2.playerRenderer.createHighPolyRole("fielder3");
		p2.animator.SetInteger(AnHash.WalkNumber, 5);
		p2.animator.SetTrigger(AnHash.Play_FreeAnimations);
		p2.animator.Update(1.5f);
		p2.animator.speed = 1f;
		p2.playerRenderer.showDemoBallInHand();
	}

	public void resetPlayers()
	{
		// The previews are parked 5000 units along x rather than destroyed.
		p1.transform.position = Vector3.right * 5000f;
		p2.transform.position = Vector3.right * 5000f;
		PlayerRenderTextureMenu.prt.hide();
	}

	public void playerSwitch(Player p, Dictionary<string, ModelLookConfig> modelConfig, ModelDefination md, string teamBadge)
	{
		p.createPlayer(md, modelConfig, teamBadge);
		// The role model is rebuilt right after createPlayer, using the renderer's current role.
		p.playerRenderer.createHighPolyRole(p.playerRenderer.role);
	}

	public void generateView()
	{
		// Each row gets one button per allowed value, and ButtonClick then selects the game mode's
		// default index.
		overLayout.setLayout(Match.mmd.gameMode.allowedOvers.Length, selectOversFunction);
		for (int i = 0; i < overLayout.childCount; i++)
		{
			overLayout.setText(i, Match.mmd.gameMode.allowedOvers[i].ToString());
		}
		overLayout.ButtonClick(Match.mmd.gameMode.defaultOverIndex);
		difficultyLayout.setLayout(diffModes.Length, selectDifficultyFunction);
		for (int j = 0; j < difficultyLayout.childCount; j++)
		{
			difficultyLayout.setText(j, diffModes[j]);
		}
		// The starting difficulty comes from difficultyD.index, which has to fall in 0 to 2 to
		// match the three labels.
		difficultyLayout.ButtonClick(Match.mmd.gameMode.difficultyD.index);
		gameModeLayout.setLayout(Match.mmd.gameMode.allowedModes.Length, selectGameModeFunction);
		// With two modes the labels are fixed as BATTING and FULL MATCH, whatever allowedModes
		// holds. Any other count labels only the first button, with its mode text.
		if (gameModeLayout.childCount == 2)
		{
			gameModeLayout.setText(0, "BATTING");
			gameModeLayout.setText(1, "FULL MATCH");
		}
		else
		{
			gameModeLayout.setText(0, Match.mmd.gameMode.allowedModes[0].ToString());
		}
		gameModeLayout.ButtonClick(Match.mmd.gameMode.defaultModeIndex);
	}

	private void selectOversFunction(int index)
	{
		// The button index maps straight into allowedOvers, e.g. allowedOvers {2, 5, 10} with
		// index 1 stores 5 overs.
		CustomTourManager.ctm.selectedSeries.oversInMatch = Match.mmd.gameMode.allowedOvers[index];
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
	}

	private void selectDifficultyFunction(int index)
	{
		// The label text itself is stored, e.g. index 2 stores "HARD".
		CustomTourManager.ctm.selectedSeries.difficulty = diffModes[index];
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
	}

	private void selectGameModeFunction(int index)
	{
		// The allowed mode at the button index is stored on the series.
		CustomTourManager.ctm.selectedSeries.mode = Match.mmd.gameMode.allowedModes[index];
		if (Prefences.p.IsSoundActive())
		{
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}
	}
}
