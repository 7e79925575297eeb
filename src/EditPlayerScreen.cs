/*
 * Shows one squad member for editing and writes the user's changes back onto that member. show
 * copies the name, skill percentages, skill bars, team name and flag into the UI, and sets the
 * hand, captain and keeper toggles from the player's role flags. The toggle and name handlers then
 * change fields on tempPlayer, the EditPlayerBtn passed to show. saveCustomizePlayer passes the
 * selected player's fields to CustomizePlayerData and returns to the squad screen. show must run
 * before any handler, because the handlers all read tempPlayer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EditPlayerScreen : MonoBehaviour {

	public static EditPlayerScreen eps;

	public Text teamName;
	public InputField playerName;


	public void show(EditPlayerBtn selectedPlayer, Team team){


		// When an edit of the name field ends, disableEditing locks the field and stores its text
		// in tempPlayer._shortname, which the save step checks.
		playerName.onEndEdit.AddListener(delegate{
				disableEditing();
			}
		);

		// Every toggle is cleared first so the previous player's state does not carry over. The
		// role branches below then switch on only the toggles that apply.
		isPlayerKeeper.isOn = false;
		isPlayerCaptain.isOn = false;
		isPlayerCaptain.interactable = false;
		batIsRight.isOn = false;
		batIsLeft.isOn = false;
		bowlIsLeft.isOn = false;
		bowlIsRight.isOn = false;
		disableBowlingToggle.enabled = false;

		tempPlayer = selectedPlayer;
		tempPlayerInfo = selectedPlayer.p;
		selectedTeam = team;

		// A player who is already captain is shown with the captain toggle on and locked. Any
		// other player gets a toggle the user can click.
		if (selectedPlayer._isCaptain) {
			isPlayerCaptain.interactable = false;
			isPlayerCaptain.isOn = true;
		}else {
			isPlayerCaptain.interactable = true;
		}

		playerName.text = tempPlayerInfo.name;
		batSkill.text = tempPlayerInfo.battingSkill.ToString() + "%";
		bowlSkill.text = tempPlayerInfo.bowlingSkill.ToString() + "%";

		// Skills are treated as percentages. For example, battingSkill 75 shows "75%" and a
		// fillAmount of 0.75. The float cast keeps the division from truncating to 0.
		float tempBatSkill = (float)tempPlayerInfo.battingSkill / 100;
		float tempBowlSkill = (float)tempPlayerInfo.bowlingSkill / 100;

		battingSkill.fillAmount = tempBatSkill;
		bowlingSkill.fillAmount = tempBowlSkill;
		teamName.text = selectedTeam.fullName.ToUpper ();

		// The flag is chosen by comparing upper-cased full names. Any team that does not match
		// your team gets the opponent's flag.
		if (Match.mmd.yourTeam.fullName.ToUpper () == teamName.text) {
			flag.sprite = Match.mmd.yourTeam.flag;
		} else {
			flag.sprite = Match.mmd.opponentTeam.flag;
		}

		// Batsmen and keepers get the disableBowlingToggle image enabled and only a batting hand
		// set. Allrounders and bowlers get both a batting hand and a bowling hand. Every other
		// role gets only a bowling hand.
		if (selectedPlayer._isBatsman || selectedPlayer._isWicketKeeper) {
			disableBowlingToggle.enabled = true;
			if (selectedPlayer._isRightHanded) {
				batIsRight.isOn = true;
			} else {
				batIsLeft.isOn = true;
			}

			if (selectedPlayer._isWicketKeeper) {
				isPlayerKeeper.isOn = true;
			}
		}else{
			if (selectedPlayer._isAllrounder || selectedPlayer._isBowler) {
				disableBowlingToggle.enabled = false;
				if (selectedPlayer._isRightHanded) {
					batIsRight.isOn = true;
				} else {
					batIsLeft.isOn = true;
				}
				// The bowling hand that is on is made non-interactable and the other hand stays
				// clickable. onChangeBowlingLeft and onChangeBowlingRight rely on this to ignore
				// clicks on the hand already chosen.
				if (selectedPlayer._isRighthandedbowler) {
					bowlIsRight.isOn = true;
					bowlIsLeft.interactable = true;
					bowlIsRight.interactable = false;
				} else {
					bowlIsLeft.isOn = true;
					bowlIsLeft.interactable = false;
					bowlIsRight.interactable = true;
				}
			}else {
				disableBowlingToggle.enabled = false;
				if (selectedPlayer._isRighthandedbowler) {
					bowlIsRight.isOn = true;
					bowlIsLeft.interactable = true;
					bowlIsRight.interactable = false;
				} else {
					bowlIsLeft.isOn = true;
					bowlIsLeft.interactable = false;
					bowlIsRight.interactable = true;
				}
			}

		}
	}


	#region Save

	public void saveCustomizePlayer(){

		if (Prefences.p.IsSoundActive()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}

		// An empty short name stops the save and shows an alert. The name is only stored by
		// disableEditing, so the player's name is committed only after an edit of the field has
		// ended.
		if (tempPlayer._shortname.Length == 0) {
			ModalPanel.Instance ().Alert (true, "Warning!", "Please enter the player's name", delegate {
				SfxPlayer.sp.playSound ( SfxClips.sp.btnPress );
			}, "OK");
			return;
		}

		bool _isCaptain = false;

		// The captain flag is forwarded only when the toggle was interactable, meaning the player
		// was not captain when shown. For a player who was already captain, false is passed.
		if (isPlayerCaptain.interactable) {
			_isCaptain = tempPlayer._isCaptain;
		}
		try{
			// The values are read from PlayerCustomization.pc.selectedPlayer. This is the same
			// object as tempPlayer when show was called from showEditScreen.
			CustomizePlayerData.cpd.updatePlayer (PlayerCustomization.pc.selectedPlayer._shortname, PlayerCustomization.pc.selectedPlayer._isRightHanded, PlayerCustomization.pc.selectedPlayer._isRighthandedbowler, PlayerCustomization.pc.selectedPlayer.p.keyName, selectedTeam.teamName, _isCaptain, PlayerCustomization.pc.selectedPlayer.p);
		}catch(NullReferenceException){
			// A null reference is only logged, and the edit screen still closes below.
			MyDebug._logError ("Unable to update player in file ");
		}
		PlayerCustomization.pc.hideEditScreen();
	}
	#endregion

	#region Change Batting Hand
	public void onChangeBattingLeft(){

		if (Prefences.p.IsSoundActive()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}

		tempPlayer._isRightHanded = false;
		MyDebug._log ("on change bat left ", tempPlayer._isRightHanded);
	}

	public void onChangeBattingRight(){

		if (Prefences.p.IsSoundActive()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}

		tempPlayer._isRightHanded = true;
		MyDebug._log ("on change bat right ", tempPlayer._isRightHanded);
	}
	#endregion

	#region Change Bowling Hand
	public void onChangeBowlingLeft(){

		// Clicks on the hand that is already selected are ignored. Otherwise the two toggles swap
		// interactability so exactly one of them stays clickable.
		if (bowlIsLeft.interactable) {

			if (Prefences.p.IsSoundActive()) {
				LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
			}

			tempPlayer._isRighthandedbowler = false;
			MyDebug._log ("on change bowl left ", tempPlayer._isRighthandedbowler);
			bowlIsLeft.interactable = false;
			bowlIsRight.interactable = true;
		}
	}

	public void onChangeBowlingRight(){
		if (bowlIsRight.interactable) {

			if (Prefences.p.IsSoundActive()) {
				LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
			}

			tempPlayer._isRighthandedbowler = true;
			MyDebug._log ("on change bowl right ", tempPlayer._isRighthandedbowler);

			bowlIsLeft.interactable = true;
			bowlIsRight.interactable = false;
		}
	}
	#endregion

	#region Change Player Name
	public void enableEditing(){
		if (Prefences.p.IsSoundActive ()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource> ().Play ();
		}
		playerName.interactable = true;
		playerName.ActivateInputField ();
	}

	public void disableEditing(){
		playerName.interactable = false;
		playerName.DeactivateInputField ();
		// Commits the typed name to the player. saveCustomizePlayer checks this value.
		tempPlayer._shortname = playerName.text;
	}
	#endregion

	#region Change Team Captain
	public void onChangeCaptainToggle(){
		if (Prefences.p.IsSoundActive()) {
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
		}

		// While the toggle is interactable, each click flips the flag. Two clicks return it to its
		// starting value.
		if (isPlayerCaptain.interactable) {
			tempPlayer._isCaptain = !tempPlayer._isCaptain;
		}
	}
	#endregion

	#region Change Player WicketKeeper status
	public void onChangeWicketkeeperToggle(){
	}
	#endregion

	private EditPlayerBtn tempPlayer;
	private PlayerInfo tempPlayerInfo;

	public Image battingSkill;
	public Image bowlingSkill;
	public Text batSkill;
	public Text bowlSkill;
	public Image disableBowlingToggle;

	public Image flag;

	private Team selectedTeam;

	//HandedStatus
	public Toggle batIsRight;
	public Toggle batIsLeft;
	public Toggle bowlIsRight;
	public Toggle bowlIsLeft;
	public Toggle isPlayerCaptain;
	public Toggle isPlayerKeeper;

	void Awake(){
		// Registers the instance so PlayerCustomization can call EditPlayerScreen.eps.show.
		eps = this;
	}
}
