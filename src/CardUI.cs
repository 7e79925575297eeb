/*
 * Drives one team slot that shows a chosen player's shirt, card strip, name and add/remove button.
 * Clicking the slot opens TeamUIManager's player list for the role of its parent PvPCardRole.
 * updateSelectedUIapply fills the slot from a PlayerInfo, and updateDeSelectedUIapply empties it
 * and removes its key from PvPManager's selected lists. The per-role counters live on CardElement
 * and are raised or lowered here by role string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class CardUI : MonoBehaviour {
	/// <summary>
	/// Each slot's Awake overwrites this, so CardUI.instance reaches the slot that awakened last.
	/// The counter methods called through it only touch CardElement.
	/// </summary>
	public static CardUI instance;
	public string playerRole;
	public string keyName;
	public Image tShirt;
	public Text playerName;
	public Image cardType;
	public Image selectBttn;
	public Button plusImage;
	public bool isSelected;
	public int index;
	public PvPCardRole cardRole;
	public Card card;

	[Header("Card UI related Asstes")]
	public Sprite defaultTShirt;
	public Sprite selectedTShirtGold;
	public Sprite selectedTShirtCommon;
	public Sprite deSelectedTShirt;

	public Sprite goldStrip;
	public Sprite silverStrip;
	public Sprite defaultStrip;

	public Sprite addBttn;
	public Sprite removeBttn;

	void Awake () {
		instance = this;
	}

	void Start () {
	}

	public void updateSelectedUIapply(PlayerInfo playerInfo) {
		card = PvPManager.instance.getPlayerCardFromKeynameFromCardCollection (playerInfo.keyName);
		GetComponent<CardUI>().isSelected = true;
		GetComponent<CardUI>().tShirt.sprite = selectedTShirtGold;
		// Any card type other than "gold" gets the silver strip. The shirt is the gold selected
		// sprite either way.
		if (card.cardType == "gold") {
			GetComponent<CardUI> ().cardType.sprite = goldStrip;
		} else {
			GetComponent<CardUI> ().cardType.sprite = silverStrip;
		}

		GetComponent<CardUI>().selectBttn.sprite =  removeBttn;
		GetComponent<CardUI>().playerName.text = playerInfo.fullName.ToUpper ();
	}

	public void updateDeSelectedUIapply()
	{
		// The key is removed before the counter is lowered and CardElement recounts, so the
		// recount sees the list without this key.
		if (PvPManager.instance.selectedCards.Contains (keyName)) {
			PvPManager.instance.selectedCards.Remove (keyName);
		}
		if (playerRole == "BOWLER" || playerRole == "ALL_ROUNDER") {
			if (PvPManager.instance.selectedBowlerCards.Contains(keyName))
				PvPManager.instance.selectedBowlerCards.Remove(keyName);
		}
		GetComponent<CardUI>().isSelected = false;

		GetComponent<CardUI>().tShirt.sprite = defaultTShirt;
		GetComponent<CardUI>().cardType.sprite = defaultStrip;
		GetComponent<CardUI>().selectBttn.sprite =  addBttn;

		// The placeholder name marks an empty slot.
		GetComponent<CardUI>().playerName.text = "NAME";
		updatePlayerCountOnDeSelect (GetComponent<CardUI>().playerRole);
		PlayerInfo pInfo=  PvPManager.instance.getPlayerInfoFromKeyName (keyName);
		CardElement.instance.UpdatePlayerSelectedCount (pInfo);
		CardElement.instance.DisableWarnningPopup ();
		CardElement.instance.updateCardsStatus ();
	}

	/// <summary>
	/// Only edits the key lists. The caller makes the matching counter change, as changeSelectState
	/// does with updatePlayerCountOnDeSelect.
	/// </summary>
	public void removeKeyFromSelectedList(PlayerInfo pInfo)
	{
		if (PvPManager.instance.selectedCards.Contains (pInfo.keyName)) {
			PvPManager.instance.selectedCards.Remove (pInfo.keyName);
		}
		if (pInfo.role == "BOWLER" || pInfo.role == "ALL_ROUNDER") {
			if (PvPManager.instance.selectedBowlerCards.Contains(pInfo.keyName))
				PvPManager.instance.selectedBowlerCards.Remove(pInfo.keyName);
		}
	}

	public void OnSelectBttnClick() {
		Debug.LogError ("OnSelectBttnClick");
		// Both branches read the role from the nearest PvPCardRole up the hierarchy and pass this
		// slot to the selection panel, so filled and empty slots open the same list.
		if (!isSelected) {
			cardRole = GetComponentInParent<PvPCardRole> ();
			playerRole = cardRole.playerRole;
			TeamUIManager.instance.EnablePlayerSelectionListPanel (playerRole, this);
		} else {
			cardRole = GetComponentInParent<PvPCardRole> ();
			playerRole = cardRole.playerRole;
			TeamUIManager.instance.EnablePlayerSelectionListPanel (playerRole, this);
		}
		CardElement.instance.DisableWarnningPopup ();
	}

	/// <summary>
	/// Lowers the CardElement counter for the role. An unknown role changes nothing, but the
	/// warning popup is hidden in every case.
	/// </summary>
	public void updatePlayerCountOnDeSelect(string role) {
		if (role == "BATSMAN") {
			CardElement.instance.batsmanCount--;
		} else if (role == "BOWLER") {
			CardElement.instance.bowlerCount--;
		} else if (role == "KEEPER") {
			CardElement.instance.wicketKeeperCount--;
		} else if (role == "ALL_ROUNDER") {
			CardElement.instance.allRounderCount--;
		} 
		CardElement.instance.DisableWarnningPopup ();
	}

	/// <summary>
	/// The counters match the selected keys per role only as long as each raise here is paired with
	/// one lowering in updatePlayerCountOnDeSelect.
	/// </summary>
	public void updatePlayerCountOnSelect(string role) {
		if (role == "BATSMAN") {
			CardElement.instance.batsmanCount++;
		} else if (role == "BOWLER") {
			CardElement.instance.bowlerCount++;
		} else if (role == "KEEPER") {
			CardElement.instance.wicketKeeperCount++;
		} else if (role == "ALL_ROUNDER") {
			CardElement.instance.allRounderCount++;
		}
	}
}
