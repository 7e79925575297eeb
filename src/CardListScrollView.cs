/*
 * Fills a grid with one selectable item for each owned card whose player has a given role, and
 * sends the chosen card keys back to the team screen. createCardView sets the header, button label
 * and role icon. It then builds an item for each matching card through InitializeCardItem2,
 * ticking the item when its key is already in PvPManager.selectedCards. Closing commits
 * selectedCards through onAddButtonClick, which reloads the team view and empties the grid. Undo
 * first restores selectedCards from selectedTempCards. A first-time hint appears after enabling
 * unless PlayerPrefs flags or an existing team show it was already seen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardListScrollView : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently awakened instance is the one other scripts reach.
	/// </summary>
	public static CardListScrollView instance;
	public Text title;
	public Text bttnText;
	public Image roleImage;
	public Text maxCountText;
	public Text selectedCountText;
	public GameObject cardListItem;
	public GridLayoutGroup gridlLayout;

	public Sprite batsmanSymbol;
	public Sprite bowlingSymbol;
	public Sprite wicketKeeperSymbol;
	public Sprite allRounderSymbol;

	public GameObject ftueImage;
	public GameObject ftueImage2;
	public GameObject contentObject;
	public GameObject ftueIamgeObject2;
	private int Index;
	/// <summary>
	/// Reused for every item built, so afterwards it holds the component of the last item created.
	/// </summary>
	private CardSelection cardSelection;
	private PlayerInfo cardPlayerInfo;

	private void OnEnable()
	{
		// No hint check runs when returning from the batting order screen.
		if (!TeamUIManager.instance.isBackFromBattingOrderScreen)
			StartCoroutine(FTUEInit());
	}
	private void Awake()
	{
		instance = this;
	}

	System.Collections.IEnumerator FTUEInit()
	{
		// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the check below never runs.
		yield return new WaitForSeconds(0.015f);
		// PlayerPrefs.GetString returns an empty string for a missing key, so unset flags count as
		// not seen.
		if (PlayerPrefs.GetString("teamPlayerSelectionFtue") != "true" && PlayerPrefs.GetString("teamFTUE") != "true" && PvPManager.instance.gameData.strategy.team == null)
		{
			ftueImage.SetActive(true);
			ftueImage2.SetActive(true);
			ftueIamgeObject2.SetActive(false);
			// The first child of contentObject must carry an Animator, or this throws.
			if (contentObject != null)
				contentObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isPopup", true);


			MyDebug.LogCM("start player selection FTUE");

		}
		else
		{
			ftueImage.SetActive(false);
			ftueImage2.SetActive(false);
			ftueIamgeObject2.SetActive(false);
			if (contentObject != null)
				contentObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isPopup", false);
		}
	}

	private void Start()
	{

	}

	public void createCardView(string role, CardUI cardUI)
	{
		title.text = role.ToUpper();
		// The label reads UPDATE only when game data exists and already holds a team.
		if (PvPManager.instance.gameData != null)
		{
			if (PvPManager.instance.gameData.strategy.team == null)
			{
				bttnText.text = "ADD";
			}
			else
			{
				bttnText.text = "UPDATE";
			}
		}
		else
		{
			bttnText.text = "ADD";
		}

		// Matching is exact and case-sensitive; any other role string keeps whatever sprite was
		// set before.
		if (role == "BATSMAN")
		{
			roleImage.sprite = batsmanSymbol;
		}
		else if (role == "BOWLER")
		{
			roleImage.sprite = bowlingSymbol;
		}
		else if (role == "KEEPER")
		{
			roleImage.sprite = wicketKeeperSymbol;
		}
		else if (role == "ALL_ROUNDER")
		{
			roleImage.sprite = allRounderSymbol;
		}

		// Items are appended and this method does not clear the grid, so calling it twice without
		// clearing lists each card twice.
		for (var a = 0; a < PvPManager.instance.cardCollection.cards.Count; a++)
		{
			cardPlayerInfo = PvPManager.instance.getPlayerInfoFromCard(PvPManager.instance.cardCollection.cards[a]);
			if (cardPlayerInfo.role == role)
			{
				InitializeCardItem2(cardPlayerInfo, cardUI, checkAllReadyExist(cardPlayerInfo.keyName), PvPManager.instance.cardCollection.cards[a]);
			}
		}
		CardSelection.instance.counterOnPlayerSelectionScreen(role);
	}

	/// <summary>
	/// Linear scan of the selected keys; a true result makes the item show its tick instead of its
	/// add button.
	/// </summary>
	private bool checkAllReadyExist(string keyName)
	{
		for (var a = 0; a < PvPManager.instance.selectedCards.Count; a++)
		{
			if (PvPManager.instance.selectedCards[a] == keyName)
				return true;
		}
		return false;
	}

	public void CloseBttnOnClick()
	{
		ClearCardListView();
		// Commits the live selection, unlike undo, which commits the saved copy.
		onAddButtonClick(PvPManager.instance.selectedCards);
		LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCREEN;
		TeamUIManager.instance.DisablePlayerSelectionListPanel();
		disableFtueObject2();
		MyDebug.LogCM("CloseBttnOnClick======");
	}
	public void UndoBttnOnClick()
	{
		// Does nothing until the teamCardFtue flag is "true".
		if (PlayerPrefs.GetString("teamCardFtue") == "true")
		{
			ClearCardListView();
			onAddButtonClick(PvPManager.instance.selectedTempCards);
			// Replaces the live selection with the saved copy, so later edits start from the
			// restored state.
			PvPManager.instance.selectedCards.Clear();
			foreach (string s in PvPManager.instance.selectedTempCards)
				PvPManager.instance.selectedCards.Add(s);
			CardElement.instance.UpdatePlayerSelectedCount();
			LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCREEN;
			TeamUIManager.instance.DisablePlayerSelectionListPanel();
			MyDebug.LogCM("UndoBttnOnClick======  ");
		}

	}

	private void InitializeCardItem2(PlayerInfo pInfo, CardUI cardUI, bool isExist, Card card)
	{
		GameObject cardItem = Instantiate(cardListItem);
		// Assigning transform.parent keeps the world transform, so scale and position are reset
		// afterwards to fit the grid's space.
		cardItem.transform.parent = gridlLayout.transform;
		cardItem.transform.localScale = Vector3.one;
		cardItem.transform.localPosition = Vector3.zero;

		cardItem.SetActive(true);
		cardSelection = cardItem.GetComponent<CardSelection>();
		cardSelection.playerName.text = pInfo.fullName.ToUpper();
		if (isExist)
		{
			cardSelection.addBttn.image.enabled = false;
			cardSelection.tickBttn.image.enabled = true;
		}
		else
		{
			cardSelection.addBttn.image.enabled = true;
			cardSelection.tickBttn.image.enabled = false;
		}
		if (pInfo.isRightHanded == false)
		{
			cardSelection.playerStyle.text = "LHB";
		}
		else
		{
			cardSelection.playerStyle.text = "RHB";
		}

		cardSelection.playerLevel.text = card.level.ToString();
		cardSelection.levelText.text = "LEVEL";
		if (card.cardType == "gold")
		{
			cardSelection.playerLevel.color = new Color32(0, 0, 0, 255);
			cardSelection.levelText.color = new Color32(0, 0, 0, 255);
			cardSelection.playerCardImage.sprite = cardSelection.cardTypeGold;
		}
		else
		{
			cardSelection.playerLevel.color = new Color32(255, 255, 255, 255);
			cardSelection.levelText.color = new Color32(255, 255, 255, 255);
			cardSelection.playerCardImage.sprite = cardSelection.cardTypeComman;
		}

		// Card multiplier times player base, rounded; for example, 0.8 × 90 gives 72.
		cardSelection.backBattingAccuracy.text = System.Math.Round((double)(card.battingAccuracy[0] * pInfo.battingAccuracy), 0).ToString() + "";
		cardSelection.backBowlingAccuracy.text = System.Math.Round((double)(card.bowlingAccuracy[0] * pInfo.bowlingAccuracy), 0).ToString() + "";
		// Lerp clamps t to 0..1; with min 0.5, max 1.0 and t 0.4 it gives 0.7, shown as 70.
		cardSelection.backBattingPower.text = System.Math.Round((double)(Mathf.Lerp(pInfo.ability.minPower, pInfo.ability.maxPower, card.maxPower[0]) * 100), 0).ToString() + "";
		// The lerped speed is scaled by 3.6 before rounding; for example, 35 becomes 126.
		cardSelection.backBowlingSpeed.text = System.Math.Round((double)(Mathf.Lerp(pInfo.ability.minBowlingspeed, pInfo.ability.maxBowlingSpeed, card.maxBowlingSpeed[0]) * 3.6f), 0).ToString() + "";
		cardSelection.backPlayerLevelNo.text = card.level.ToString();
		cardSelection.backPlayername.text = pInfo.fullName.ToUpper();

		if (pInfo.isRightHanded == false)
		{
			cardSelection.backPlayerBattingStyle.text = "LHB";
		}
		else
		{
			cardSelection.backPlayerBattingStyle.text = "RHB";
		}
		cardSelection.playerInfo = pInfo;
		cardSelection.cardUI = cardUI;
		cardSelection.card = card;
		if (isExist)
		{
			cardSelection.isAddButtonActive = true;
		}
		else
		{
			cardSelection.isAddButtonActive = false;
		}

	}

	public void ClearCardListView()
	{
		// Destroy is deferred to the end of the frame, so childCount does not drop during the loop
		// and every child is visited.
		for (var a = 0; a < gridlLayout.transform.childCount; a++)
		{
			Destroy(gridlLayout.transform.GetChild(a).gameObject);
		}
	}

	public void onAddButtonClick(System.Collections.Generic.List<string> listKeyName)
	{

		// This check reads teamCardFtue, while the enable and close checks read
		// teamPlayerSelectionFtue.
		if (PlayerPrefs.GetString("teamCardFtue") != "true" && PlayerPrefs.GetString("teamFTUE") != "true" && PvPManager.instance.gameData.strategy.team == null)
		{
			CardElement.instance.teamScreenFtue.SetActive(false);
			CardElement.instance.ftueObject2.SetActive(true);
		}
		// The team data is reset before the new key list loads, so the view reflects only
		// listKeyName.
		CardElement.instance.ResetCardData2();
		CardElement.instance.loadTeamData(listKeyName);
		ClearCardListView();

		LoadPvPDashBoardScreen.inst.currentScreen = screenName.PLAYERSCREEN;
		TeamUIManager.instance.DisablePlayerSelectionListPanel();

	}

	public void disableFtueObject2()
	{
		// Runs only on the first pass; setting the flag and saving keeps the hint from coming
		// back.
		if (PlayerPrefs.GetString("teamPlayerSelectionFtue") != "true" && PlayerPrefs.GetString("teamFTUE") != "true" && PvPManager.instance.gameData.strategy.team == null)
		{
			MyDebug.LogCM("end CardSelection FTUE==============");
			PlayerPrefs.SetString("teamPlayerSelectionFtue", "true");
			instance.ftueIamgeObject2.SetActive(false);
			PvPManager.instance.SavePrefs();
		}

	}
}
