/*
 * Handles the add/remove button on a single player card while the player builds an eleven-card
 * team, and flips the card between front and back through the Animator flag "isFlipBack". A click
 * in selectBttnOnClick chooses a path by how many keys PvPManager.instance.selectedCards holds. It
 * checks per-role maximums and, when ten cards are already selected, the minMaxCriteria rules,
 * then toggles the card through changeSelectState. Each toggle is followed by
 * CardElement.instance.UpdatePlayerSelectedCount and then counterOnPlayerSelectionScreen, so the
 * role counters changed through CardUI.instance are already updated when the counter text is
 * redrawn. Role strings are matched exactly: "BATSMAN", "BOWLER", "KEEPER" and "ALL_ROUNDER".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
public class CardSelection : MonoBehaviour {
	/// <summary>
	/// Each Awake overwrites this, so with several cards in the scene it points at the one that
	/// awakened last.
	/// </summary>
	public static CardSelection instance;

	[Header("Card front side data")]
	public Button addBttn;
	public Button tickBttn;
	public Button addB;
	public Button infoBttn;
	public Button infoB;
	public Text playerName;
	public Text playerStyle;
	public Image playerCardImage;

	public Text playerLevel;
	public Text levelText;

	public Sprite cardTypeComman;
	public Sprite cardTypeGold;

	public Sprite addBttnSpr;
	public Sprite removeBttnSpr;

	public PlayerInfo playerInfo;
	public Card card;
	public CardUI cardUI;

	[Header("Card back side data")]
	public Text backBattingAccuracy;
	public Text backBowlingAccuracy;
	public Text backBattingPower;
	public Text backBowlingSpeed;
	public Text backBowlingSpin;
	public Text backPlayerLevelNo;
	public Text backPlayername;
	public Text backPlayerBattingStyle;

	/// <summary>
	/// True while this card counts as selected. changeSelectState flips it together with the add
	/// and tick button images, and every branch of selectBttnOnClick reads it to decide between
	/// adding and removing.
	/// </summary>
	public bool isAddButtonActive;

	private bool isWkOK;
	private bool isBatsmanOk;
	private bool isBowlerOK;
	private bool isAllrounderOK;
	private bool isTeamOK;

	/// <summary>
	/// Reset at the start of each click that reaches the minimum checks. Once one block selects the
	/// card or shows a message, it is set so that later blocks in the same click show no second
	/// message.
	/// </summary>
	private bool callOnce;
	private int count;
	private string playerRole;
	private bool isValid;

	/// <summary>
	/// Refilled from the selected keys before the minimum check in counterOnPlayerSelectionScreen.
	/// </summary>
	private PlayerInfo[] pInfoData;
	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Clearing isFlipBack returns the card to its front side, and infoBttnOnClick sets it to show
	/// the back.
	/// </summary>
	public void onInfoBackBttnClick() {
		GetComponent<Animator>().SetBool("isFlipBack", false);
	}

	/// <summary>
	/// Branches on the team size before the click. Under ten, only per-role maximums apply. At
	/// exactly ten, adding the eleventh card must also pass the minMaxCriteria checks. At eleven or
	/// more, only removal is possible. Under eleven, a selected card is removed without any check.
	/// </summary>
	public void selectBttnOnClick() {
		MyDebug.LogCM("selectBttnOnClick");
		// The tutorial overlays change only when neither tutorial flag in PlayerPrefs is the
		// string "true" and the strategy has no team yet. The first child of contentObject then
		// has its isPopup animation flag cleared.
		if (PlayerPrefs.GetString("teamPlayerSelectionFtue") != "true") {
			if (PlayerPrefs.GetString("teamFTUE") != "true") {
				if(PvPManager.instance.gameData.strategy.team == null) {
					MyDebug.LogCM("Inside CardSelection FTUE==============");
					CardListScrollView.instance.ftueImage.SetActive(false);
					CardListScrollView.instance.ftueImage2.SetActive(false);
					CardListScrollView.instance.ftueIamgeObject2.SetActive(true);

					if (CardListScrollView.instance.contentObject != null) {
						CardListScrollView.instance.contentObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isPopup", false);
					}
				}
			}
		}

		if (PvPManager.instance.selectedCards.Count < 11) {
			if (PvPManager.instance.selectedCards.Count >= 10) {
				//Criterea will apply
				if (isAddButtonActive == false) {
					//AddPlayerCheck
					callOnce = false;
					// Each check runs over the ten cards already selected, without the card being
					// clicked. Together the results decide which role, if any, may still fill the
					// last place.
					isWkOK = minMaxCriteria.isWicketKeeperOK (PvPManager.instance.getPlayerInfosFromKeyName (PvPManager.instance.selectedCards));
					isBatsmanOk = minMaxCriteria.isBatsmanOK (PvPManager.instance.getPlayerInfosFromKeyName (PvPManager.instance.selectedCards));
					isBowlerOK = minMaxCriteria.isBowlerOK (PvPManager.instance.getPlayerInfosFromKeyName (PvPManager.instance.selectedCards));
					isAllrounderOK = minMaxCriteria.isAllRounderOK (PvPManager.instance.getPlayerInfosFromKeyName (PvPManager.instance.selectedCards));
					if (isWkOK && isBatsmanOk && isBowlerOK && isAllrounderOK) {
						// isMaxLimitExceed returns true while the role is still below its maximum,
						// so true here means there is room.
						if (isMaxLimitExceed (playerInfo.role)) {
							changeSelectState (cardUI, playerInfo);
							CardElement.instance.UpdatePlayerSelectedCount (playerInfo);
							counterOnPlayerSelectionScreen (playerInfo.role);
						} else {
							// If maxBatsmanCount were 5, a batsman card would show "YOU CAN SELECT
							// MAXIMUM 5 BATSMAN".
							string notificationText = "YOU CAN SELECT MAXIMUM " + maxRolCount (playerInfo.role) + " " + playerRoleString (playerInfo.role);
							NotificationMessage.nm.ComeAndShow (notificationText);
						}
					} else {
						// Each of the four blocks below handles the case where exactly one check
						// fails. A card of the failing role is accepted, and a card of any other
						// role shows that role's minimum message. When two or more checks fail,
						// none of the conditions hold and the click does nothing.
						if (!isWkOK && playerInfo.role == "KEEPER" && isBatsmanOk && isBowlerOK && isAllrounderOK) {
							callOnce = true;
							changeSelectState (cardUI, playerInfo);
							CardElement.instance.UpdatePlayerSelectedCount (playerInfo);
							counterOnPlayerSelectionScreen (playerInfo.role);
						} else if (!callOnce && isBatsmanOk && isBowlerOK && isAllrounderOK) {
							callOnce = true;
							string notificationText = "YOU HAVE TO SELECT A MINIMUM OF " + CardElement.instance.minWicketKeeperCount + " WICKET KEEPER";
							NotificationMessage.nm.ComeAndShow (notificationText);
						}
						if (!isBatsmanOk && isWkOK && isBowlerOK && isAllrounderOK && playerInfo.role == "BATSMAN") {
							callOnce = true;
							changeSelectState (cardUI, playerInfo);
							CardElement.instance.UpdatePlayerSelectedCount (playerInfo);
							counterOnPlayerSelectionScreen (playerInfo.role);
						} else if (!callOnce && isWkOK && isBowlerOK && isAllrounderOK) {
							callOnce = true;
							string notificationText = "YOU HAVE TO SELECT A MINIMUM OF " + CardElement.instance.minBatsmanCount + " BATSMAN";
							NotificationMessage.nm.ComeAndShow (notificationText);
						}
						if (!isBowlerOK && playerInfo.role == "BOWLER" && isBatsmanOk && isAllrounderOK && isWkOK) {
							callOnce = true;
							changeSelectState (cardUI, playerInfo);
							CardElement.instance.UpdatePlayerSelectedCount (playerInfo);
							counterOnPlayerSelectionScreen (playerInfo.role);
						} else if (!callOnce && isBatsmanOk && isWkOK && isAllrounderOK) {
							callOnce = true;
							string notificationText = "YOU HAVE TO SELECT A MINIMUM OF " + CardElement.instance.minBowlerCount + " BOWLER";
							NotificationMessage.nm.ComeAndShow (notificationText);
						}
						if (!isAllrounderOK && playerInfo.role == "ALL_ROUNDER" && isBatsmanOk && isBowlerOK && isWkOK) {
							callOnce = true;
							changeSelectState (cardUI, playerInfo);
							CardElement.instance.UpdatePlayerSelectedCount (playerInfo);
							counterOnPlayerSelectionScreen (playerInfo.role);
						} else if (!callOnce && isBatsmanOk && isBowlerOK && isWkOK) {
							callOnce = true;
							string notificationText = "YOU HAVE TO SELECT A MINIMUM OF " + CardElement.instance.minAllRounderCount + " ALLROUNDER";
							NotificationMessage.nm.ComeAndShow (notificationText);
						}
					}
				} else {
					//Deselecting Player ===============>
					changeSelectState (cardUI, playerInfo);
					// Runs after changeSelectState, so both the selected count and the on-screen
					// counter reflect the removal.
					CardElement.instance.UpdatePlayerSelectedCount (playerInfo);
					counterOnPlayerSelectionScreen (playerInfo.role);
				}
			} else {
				//Criterea will not apply
				if (isMaxLimitExceed (playerInfo.role)) {
					changeSelectState (cardUI, playerInfo);
					CardElement.instance.UpdatePlayerSelectedCount (playerInfo);
					counterOnPlayerSelectionScreen (playerInfo.role);
				} else if (isAddButtonActive) {
					changeSelectState (cardUI, playerInfo);
					CardElement.instance.UpdatePlayerSelectedCount (playerInfo);
					counterOnPlayerSelectionScreen (playerInfo.role);
				} else {
					string notificationText = "YOU CAN SELECT MAXIMUM " + " " + maxRolCount (playerInfo.role) + " " + playerRoleString (playerInfo.role);
					NotificationMessage.nm.ComeAndShow (notificationText);
				}
			}
		} else {
			// With eleven selected, a card can change only by being removed. The count check also
			// blocks removal once the list holds more than eleven.
			if (isAddButtonActive && PvPManager.instance.selectedCards.Count<=11) {
				changeSelectState (cardUI, playerInfo);
				CardElement.instance.UpdatePlayerSelectedCount (playerInfo);
				counterOnPlayerSelectionScreen (playerInfo.role);
			} else {
				NotificationMessage.nm.ComeAndShow ("YOU CANNOT SELECTED MORE THAN 11 PLAYERS!");
			}
		}
		MyDebug.LogCM("Add button===========");
	}

	/// <summary>
	/// Returns the configured maximum for the role. An unrecognised role returns whatever count
	/// held after the previous call, because the field is not reset.
	/// </summary>
	int maxRolCount(string role) {
		if (role == "BATSMAN") {
			count = CardElement.instance.maxBatsmanCount;
		} else if (role == "KEEPER") {
			count = CardElement.instance.maxWicketKeeperCount;
		} else if (role == "BOWLER") {
			count = CardElement.instance.maxBowlerCount;
		} else if (role == "ALL_ROUNDER") {
			count = CardElement.instance.maxAllRounderCount;
		}
		return count;
	}

	/// <summary>
	/// Maps a role to the word used in notifications, showing "ALL_ROUNDER" as "ALLROUNDER". As in
	/// maxRolCount, an unknown role returns the previous value of playerRole.
	/// </summary>
	string playerRoleString(string role) {
		if (role == "BATSMAN") {
			playerRole = "BATSMAN";
		} else if (role == "KEEPER") {
			playerRole = "KEEPER";
		} else if (role == "BOWLER") {
			playerRole = "BOWLER";
		} else if (role == "ALL_ROUNDER") {
			playerRole = "ALLROUNDER";
		}
		return playerRole;
	}

	/// <summary>
	/// Compares the live per-role counters kept on CardElement with their maximums. For example,
	/// batsmanCount 4 against maxBatsmanCount 5 gives true, while 5 against 5 gives false. Any
	/// other role string gives false.
	/// </summary>
	bool isMaxLimitExceed(string role) {
		pInfoData = PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards);
		isValid = false;
		if (role == "BATSMAN") {
			if (CardElement.instance.batsmanCount < CardElement.instance.maxBatsmanCount) {
				isValid = true;
			} else {
				isValid = false;
			}
		} else if (role == "BOWLER") {
			if (CardElement.instance.bowlerCount < CardElement.instance.maxBowlerCount) {
				isValid = true;
			} else {
				isValid = false;
			}
		} else if (role == "KEEPER") {
			if (CardElement.instance.wicketKeeperCount < CardElement.instance.maxWicketKeeperCount ) {
				isValid = true;
			} else {
				isValid = false;
			}
		} else if (role == "ALL_ROUNDER") {
			if (CardElement.instance.allRounderCount < CardElement.instance.maxAllRounderCount) {
				isValid = true;
			} else {
				isValid = false;
			}
		} else {
			isValid = false;
		}
		return isValid;
	}

	/// <summary>
	/// Writes the role's selected count and "/max" into the shared scroll view texts, then colours
	/// the count by whether the minimum check passes over all selected cards. An unknown role
	/// leaves the texts untouched.
	/// </summary>
	public void counterOnPlayerSelectionScreen(string role) {
		pInfoData = PvPManager.instance.getPlayerInfosFromKeyName(PvPManager.instance.selectedCards);
		if (role == "BATSMAN") {
			CardListScrollView.instance.selectedCountText.text = CardElement.instance.batsmanCount.ToString ();
			CardListScrollView.instance.maxCountText.text = "/" + CardElement.instance.maxBatsmanCount.ToString ();
			CardElement.instance.updateTextColor (minMaxCriteria.isBatsmanOK (pInfoData), CardListScrollView.instance.selectedCountText);
		} else if (role == "BOWLER") {
			CardListScrollView.instance.selectedCountText.text = CardElement.instance.bowlerCount.ToString ();
			CardListScrollView.instance.maxCountText.text = "/" + CardElement.instance.maxBowlerCount.ToString ();
			CardElement.instance.updateTextColor (minMaxCriteria.isBowlerOK (pInfoData), CardListScrollView.instance.selectedCountText);
		} else if (role == "KEEPER") {
			CardListScrollView.instance.selectedCountText.text = CardElement.instance.wicketKeeperCount.ToString ();
			CardListScrollView.instance.maxCountText.text = "/" + CardElement.instance.maxWicketKeeperCount.ToString ();
			CardElement.instance.updateTextColor (minMaxCriteria.isWicketKeeperOK (pInfoData), CardListScrollView.instance.selectedCountText);
		} else if (role == "ALL_ROUNDER") {
			CardListScrollView.instance.selectedCountText.text = CardElement.instance.allRounderCount.ToString ();
			CardListScrollView.instance.maxCountText.text = "/" + CardElement.instance.maxAllRounderCount.ToString ();
			CardElement.instance.updateTextColor (minMaxCriteria.isAllRounderOK (pInfoData), CardListScrollView.instance.selectedCountText);
		}
	}

	/// <summary>
	/// Selecting adds the key, raises the role counter and marks the CardUI slot as selected.
	/// Deselecting removes the key and lowers the counter. The counter updates read the playerInfo
	/// field, and callers pass that same field as pInfo.
	/// </summary>
	private void changeSelectState(CardUI cardUI, PlayerInfo pInfo) {
		if (isAddButtonActive == false) {
			UpdateSelectedCard (playerInfo);
			CardUI.instance.updatePlayerCountOnSelect (playerInfo.role);
			cardUI.isSelected = true;

			addBttn.image.enabled = false;
			tickBttn.image.enabled = true;
			isAddButtonActive = true;
		} else {
			CardUI.instance.removeKeyFromSelectedList (pInfo);
			CardUI.instance.updatePlayerCountOnDeSelect (playerInfo.role);
			cardUI.isSelected = false;
			addBttn.image.enabled = true;
			tickBttn.image.enabled = false;
			isAddButtonActive = false;
		}
	}

	/// <summary>
	/// Adds the key only once. Bowlers and all-rounders also go into selectedBowlerCards, which has
	/// its own Contains check so it gains no duplicate either.
	/// </summary>
	public void UpdateSelectedCard(PlayerInfo pInfo) {
		if (!PvPManager.instance.selectedCards.Contains(pInfo.keyName)) {
			PvPManager.instance.selectedCards.Add(pInfo.keyName);
			if (pInfo.role == "BOWLER" || pInfo.role== "ALL_ROUNDER") {
				if(!PvPManager.instance.selectedBowlerCards.Contains(pInfo.keyName))
					PvPManager.instance.selectedBowlerCards.Add (pInfo.keyName);
			}
		}
	}

	/// <summary>
	/// Setting isFlipBack plays the flip to the card's back-side stats.
	/// </summary>
	public void infoBttnOnClick() {
		GetComponent<Animator>().SetBool("isFlipBack", true);
	}
}
