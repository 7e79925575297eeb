/*
 * Drives one tournament card in a selection list. Start picks the select button's click handler
 * and the status text from the card's flags and from PlayerPrefs entries keyed by the ribbon text,
 * then reloads the purchase flag from PlayerPrefs and restyles the card through refreshUI.
 * refreshUI applies one of three base looks (active, unlocked or locked), then a won overlay, then
 * a lost overlay, so a later step overrides the colours and texts of an earlier one. Choosing the
 * card makes it the only active entry in TournamentScrollView, passes it to TournamentManager, and
 * opens either team selection or, for a won tournament, match selection rebuilt from the saved
 * config.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Tournament : MonoBehaviour {

	[Header( "VIEW OBJECTS" )]
	public Image bgImage;
	public GameObject confetti;
	public GameObject fadeImage;
	public Image trophyImage;
	public Image trophyBgImage;
	public Image statusBar;
	public GameObject ribbonGold;
	public Text ribbonGoldText;
	public GameObject ribbonSilver;
	public Text ribbonSilverText;
	public Text statusText;
	public Image currentCornerIcon;
	public Image winIcon;
	public Image playIcon;
	public Image lockedIcon;
	public Image Circle;
	public GameObject rings;
	public List<Team> tournamentTeams = new List<Team>();
	public List<TournamentMatchData> tournamentMatches = new List<TournamentMatchData>();

	//PUBLIC SHIZZ
	public int pairMatchCount = 1;
	[Header( "CONFIG VARIABLES" )]
	public string type;
	public string name;
	public string imageName;
	public string description;
	public string unlockedDescription;
	/// <summary>
	/// True means unlocked. Start and refreshUI force it to true whenever isPurchased is set, and
	/// refresh overwrites it from the current config.
	/// </summary>
	public bool lockedUnlockedStatus;
	public int matchesCount;
	public int[] overLimit;
	public string touramentId;
	public int tourPlayAgainCount;

    public bool isAbandoned;        
	public bool isTournamentActive;
	/// <summary>
	/// Selects the won overlay in refreshUI and the saved-config path in OpenTeamSelectionScreen.
	/// refresh does not copy it, so it keeps the card's own value.
	/// </summary>
	public bool isTournamentWon;
    public bool isPurchased;
    public Team userTeam;
	public string difficulty;
	public int oversInMatch;
	public StadiumName selectedStadiumName;
	public PitchType stadiumPitchCondition;
	public MatchTime stadiumMatchCondition;
    string tempName;
    public UnityEngine.UI.Button selectButton, infoButton, buyButton;

    [Header("SAVED VARIABLES")]
	public string[] tournamentTeamNames;
	public int noOfGroups;
	public int currentStage;
	public int noOfStages;
	public bool activateQtrFinals;
	public bool isQtrGenerated;
	public bool activateSemiFinals;
	public bool isSemiFinalsGenerated;
	public bool activateFinals;
	public bool isFinalsGenerated;
	public Group[] tournamentPoolGroup;
	public List<Group> tournamentQtrGroup;
	public Group tournamentSemiGroup;
	public Group tournamentFinalTeamGroup;
	public List<MatchData> matcheData;
	public List<MatchData> qtrMatcheData;
	public List<MatchData> semiMatcheData;
	public MatchData finalMatcheData;

	public bool isActiveQualifier1;
	public bool isQualifierGenerator1;
	public Group tournamentQualifierGroup1;
	public List<MatchData> Qaulifier1MatchData;

	public bool isActiveQualifier2;
	public bool isQualifierGenerator2;
	public Group tournamentQualifierGroup2;
	public List<MatchData> Qaulifier2MatchData;

	public bool isActiveEliminator;
	public bool isEliminatorGenerator;
	public Group tournamentEliminatorGroup;
	public List<MatchData> EliminatorMatchData;


	public List<string> matches;
	public List<TeamPointData> teamPoints;
	public List<GroupTeamPoints> groupTeamPoints;
	/// <summary>
	/// Every card's Awake writes this field, so with several cards it holds whichever one woke
	/// last. The per-card methods below work on this rather than on instance.
	/// </summary>
	public static Tournament instance;

    /// <summary>
    /// Only the lost overlay assigns this material to the corner icon, and refreshUI never puts
    /// another material back.
    /// </summary>
    public Material grayScale;
    /// <summary>
    /// Only the locked look assigns this sprite to bgImage, and refreshUI never sets bgImage.sprite
    /// again in the other looks.
    /// </summary>
    public Sprite lockedBG;

    void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start() {
        // This reads isPurchased as it stands when Start begins. The PlayerPrefs reload further
        // down only affects refreshUI and later calls, not which handler is attached here.
        if (isPurchased)
        {
            lockedUnlockedStatus = true;
            selectButton.onClick.AddListener(OpenTeamSelectionScreen);
            statusText.text = "PLAY";
            infoButton.gameObject.SetActive(true);
            infoButton.onClick.AddListener(ShowDescriptionForUnclocked);
        }
        
        else if (lockedUnlockedStatus)
        {
            // ribbonGoldText is filled in by refreshUI, which runs later in Start. Here it still
            // holds whatever text the component already had, and that text is used as the
            // PlayerPrefs key.
            print("Not Null" + "\t" + ribbonGoldText.text + "\t" + PlayerPrefs.GetInt(ribbonGoldText.text));
            // The two World Cup names share state. The status reads PLAY when either key is 0 or
            // absent (GetInt returns 0 for a missing key), and LOST only when both are nonzero.
            // For example, "WORLD CUP" = 1 with "WORLD CUP 2015" unset gives PLAY.
            if (ribbonGoldText.text== "WORLD CUP" || ribbonGoldText.text== "WORLD CUP 2015")
            {
                int temp = PlayerPrefs.GetInt("WORLD CUP");
                if (PlayerPrefs.GetInt("WORLD CUP") == 0 || PlayerPrefs.GetInt("WORLD CUP 2015") == 0)
                {
                    statusText.text = "PLAY";
                }
                else
                {
                    statusText.text = "LOST";
                }
            }
            else
            {
                // Any nonzero value gives LOST here. The lost overlay in refreshUI, however,
                // applies only on exactly 1, so a stored 2 shows the text LOST on a card that is
                // otherwise styled as unlocked.
                int temp = PlayerPrefs.GetInt(ribbonGoldText.text);
                if (PlayerPrefs.GetInt(ribbonGoldText.text) == 0)
                {
                    statusText.text = "PLAY";
                }
                else
                {
                    statusText.text = "LOST";
                }
            }
            selectButton.onClick.AddListener(OpenTeamSelectionScreen);
            infoButton.gameObject.SetActive(true);
            infoButton.onClick.AddListener(ShowDescriptionForUnclocked);
        }

        else
        {
            // A locked card only opens the read-only description preview and never reaches team
            // selection.
            selectButton.onClick.AddListener(ShowDescription);
            statusText.text = "LOCKED";
        }

        print("Name:: " + name + "Purchased" + PlayerPrefs.GetString(name + "purchased"));
        // A card counts as purchased only when the stored string equals "true", and a missing key
        // reads as not purchased. Either World Cup name being purchased marks both as purchased.
        if(name== "WORLD CUP" || name== "WORLD CUP 2015")
        {
            if (PlayerPrefs.GetString("WORLD CUP" + "purchased") == "true" || PlayerPrefs.GetString("WORLD CUP 2015" + "purchased") == "true")
            {
                isPurchased = true;
            }
            else
            {
                isPurchased = false;
            }
        }
        else
        {
            if (PlayerPrefs.GetString(name + "purchased") == "true")
            {
                isPurchased = true;
            }
            else
            {
                isPurchased = false;
            }
        }
      

        // This runs after the purchase reload, so a stored purchase unlocks the card's look even
        // though the handler chosen above may be the locked one.
        refreshUI();

		// Resources.Load returns null when there is no sprite at Tournament/imageName, which
		// leaves the trophy image without a sprite.
		trophyImage.sprite = Resources.Load<Sprite>("Tournament/" + imageName);
	}

    public void ShowDescription()
    {
        TournamentScrollView.instance.tournametPreview.gameObject.SetActive(true);
        TournamentScrollView.instance.tournametPreview.ShowDescription(this);
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
    }

    /// <summary>
    /// Same as ShowDescription, but it asks the preview for its purchased/unlocked variant.
    /// </summary>
    public void ShowDescriptionForUnclocked()
    {
        TournamentScrollView.instance.tournametPreview.gameObject.SetActive(true);
        TournamentScrollView.instance.tournametPreview.ShowDescriptionForPurchased(this);
        SfxPlayer.sp.playSound(SfxClips.sp.btnPress);
    }

    /// <summary>
    /// Copies the manager's current config onto this card field by field. Lists and arrays are
    /// taken by reference, so later changes made through the config appear here too.
    /// isTournamentWon, isPurchased and isAbandoned are not copied. Because name is overwritten,
    /// the ribbon text and the PlayerPrefs keys change at the next refreshUI.
    /// </summary>
    public void refresh(){
		type = TournamentManager.instance.currentTournamentConfig.type;
		name = TournamentManager.instance.currentTournamentConfig.name;
		imageName = TournamentManager.instance.currentTournamentConfig.imageName;
		description = TournamentManager.instance.currentTournamentConfig.description;
		unlockedDescription = TournamentManager.instance.currentTournamentConfig.unlockedDescription;
		lockedUnlockedStatus = TournamentManager.instance.currentTournamentConfig.lockedUnlockedStatus;
		noOfGroups = TournamentManager.instance.currentTournamentConfig.noOfGroups;
		pairMatchCount = TournamentManager.instance.currentTournamentConfig.pairMatchCount;
		noOfStages = TournamentManager.instance.currentTournamentConfig.noOfStages;
		currentStage = TournamentManager.instance.currentTournamentConfig.currentStage;
		tourPlayAgainCount = TournamentManager.instance.currentTournamentConfig.tourPlayAgainCount;
		matchesCount = TournamentManager.instance.currentTournamentConfig.matchesCount;
		overLimit = TournamentManager.instance.currentTournamentConfig.overLimit;
		isTournamentActive = TournamentManager.instance.currentTournamentConfig.isTournamentActive;
		userTeam = TournamentManager.instance.currentTournamentConfig.userTeam;
		difficulty = TournamentManager.instance.currentTournamentConfig.difficulty;
		oversInMatch = TournamentManager.instance.currentTournamentConfig.oversInMatch;
		stadiumPitchCondition = TournamentManager.instance.currentTournamentConfig.stadiumPitchCondition;
		selectedStadiumName = TournamentManager.instance.currentTournamentConfig.selectedStadiumName;
		stadiumMatchCondition = TournamentManager.instance.currentTournamentConfig.stadiumMatchCondition;
		tournamentPoolGroup = TournamentManager.instance.currentTournamentConfig.tournamentPoolGroup;
		tournamentQtrGroup = TournamentManager.instance.currentTournamentConfig.tournamentQtrGroup;
		tournamentSemiGroup = TournamentManager.instance.currentTournamentConfig.tournamentSemiGroup;
		tournamentFinalTeamGroup = TournamentManager.instance.currentTournamentConfig.tournamentFinalTeamGroup;
		matcheData = TournamentManager.instance.currentTournamentConfig.matcheData;
		qtrMatcheData = TournamentManager.instance.currentTournamentConfig.qtrMatcheData;
		// On the config side this field is named semiFinalMatcheData.
		semiMatcheData = TournamentManager.instance.currentTournamentConfig.semiFinalMatcheData;
		finalMatcheData = TournamentManager.instance.currentTournamentConfig.finalMatcheData;
		matches = TournamentManager.instance.currentTournamentConfig.matches;

		teamPoints = TournamentManager.instance.currentTournamentConfig.teamPoints;
		groupTeamPoints = TournamentManager.instance.currentTournamentConfig.groupTeamPoints;
		activateQtrFinals = TournamentManager.instance.currentTournamentConfig.activateQtrFinals;
		isQtrGenerated = TournamentManager.instance.currentTournamentConfig.isQtrGenerated;
		activateSemiFinals = TournamentManager.instance.currentTournamentConfig.activateSemiFinals;
		isSemiFinalsGenerated = TournamentManager.instance.currentTournamentConfig.isSemiFinalsGenerated;
		activateFinals = TournamentManager.instance.currentTournamentConfig.activateFinals;
		isFinalsGenerated = TournamentManager.instance.currentTournamentConfig.isFinalsGenerated;
		isActiveQualifier1 = TournamentManager.instance.currentTournamentConfig.isActiveQualifier1;
		isQualifierGenerator1 = TournamentManager.instance.currentTournamentConfig.isQualifierGenerator1;
		tournamentQualifierGroup1 = TournamentManager.instance.currentTournamentConfig.tournamentQualifierGroup1;
		Qaulifier1MatchData = TournamentManager.instance.currentTournamentConfig.Qaulifier1MatchData;
		isActiveQualifier2 = TournamentManager.instance.currentTournamentConfig.isActiveQualifier2;
		isQualifierGenerator2 = TournamentManager.instance.currentTournamentConfig.isQualifierGenerator2;
		tournamentQualifierGroup2 = TournamentManager.instance.currentTournamentConfig.tournamentQualifierGroup2;
		Qaulifier2MatchData = TournamentManager.instance.currentTournamentConfig.Qaulifier2MatchData;
		isActiveEliminator = TournamentManager.instance.currentTournamentConfig.isActiveEliminator;
		isEliminatorGenerator = TournamentManager.instance.currentTournamentConfig.isEliminatorGenerator;
		tournamentEliminatorGroup = TournamentManager.instance.currentTournamentConfig.tournamentEliminatorGroup;
		EliminatorMatchData = TournamentManager.instance.currentTournamentConfig.EliminatorMatchData;
		touramentId = TournamentManager.instance.currentTournamentConfig.touramentId;


		tourPlayAgainCount = TournamentManager.instance.currentTournamentConfig.tourPlayAgainCount;
	}

	public void refreshUI(){
		// The upper-cased name becomes the ribbon text, and the ribbon text then serves as the
		// PlayerPrefs key in Start and in the lost check below.
		ribbonGoldText.text = name.ToUpper();
		ribbonSilverText.text = name.ToUpper();
        if (isPurchased)
        {
            lockedUnlockedStatus = true;
        }
        // These defaults are restored on every call before a look is chosen, so a previous look's
        // confetti or hidden rings do not carry over.
        confetti.SetActive( false );
		currentCornerIcon.enabled = true;
		playIcon.enabled = false;
		rings.SetActive(true);
		
		// Base looks are tried in priority order: active, then unlocked, then locked. The last
		// condition is always true when it is reached.
		if ( isTournamentActive ) {
			fadeImage.SetActive( false );
			bgImage.color = Color.cyan;
			trophyBgImage.color = Color.cyan;
			ribbonGold.SetActive( true );
			ribbonSilver.SetActive( false );
			currentCornerIcon.enabled = true;
			currentCornerIcon.sprite = playIcon.sprite;
			statusBar.color = Color.white;
		} else if ( lockedUnlockedStatus ) {
			fadeImage.SetActive( false );
			bgImage.color = Color.white;
			trophyBgImage.color = Color.white;
			statusBar.color = Color.white;
			ribbonGold.SetActive( true );
			ribbonSilver.SetActive( false );
			// An unlocked card that is not the active one hides the corner icon, shows the play
			// icon instead, and gets a dark blue circle.
			currentCornerIcon.enabled = false;
			playIcon.enabled = true;
			Circle.gameObject.SetActive( true );
			Circle.color = new Color32( 24, 42, 74, 255 );
			statusText.color = Color.white;
		} else if ( !lockedUnlockedStatus ) {
			// The locked look greys the card, switches to the silver ribbon and hides the rings
			// that were turned on at the start of this method.
			fadeImage.SetActive( true );
            bgImage.sprite = lockedBG;
			bgImage.color = new Color32( 139, 139, 139, 255 );
			trophyBgImage.color = Color.grey;
			statusBar.color = Color.white;
			ribbonGold.SetActive( false );
			ribbonSilver.SetActive( true );
			currentCornerIcon.sprite = lockedIcon.sprite;
			Circle.color = new Color32( 49, 49, 49, 255 );
			statusText.color = Color.gray;
			rings.SetActive( false );
		} 

		// The won overlay is applied on top of whichever base look was chosen. Circle.color is
		// assigned twice here; the later orange value (255, 132, 0) is the one that stays.
		if ( isTournamentWon ) {
			bgImage.color = Color.white;
			trophyBgImage.color = Color.yellow;
			statusBar.color = Color.blue;
			Circle.color = Color.yellow;
			ribbonGold.SetActive( true );
			ribbonSilver.SetActive( false );
			currentCornerIcon.enabled = true;
			currentCornerIcon.sprite = winIcon.sprite;
			playIcon.enabled = false;
			statusText.text = "PLAY AGAIN";
            confetti.SetActive( true );
			Circle.color = new Color32( 255, 132, 0, 255 );
		}

        // The lost overlay comes last and overrides even the won look, setting LOST, a greyscale
        // win icon and no confetti. For the World Cup names a stored 1 under either key is enough.
        if (ribbonGoldText.text == "WORLD CUP" || ribbonGoldText.text== "WORLD CUP 2015")
        {
            if(PlayerPrefs.GetInt("WORLD CUP") == 1 || PlayerPrefs.GetInt("WORLD CUP 2015") == 1)
            {
                Debug.LogError("refreshUILOST");
                fadeImage.SetActive(false);
                bgImage.color = Color.white;
                trophyBgImage.color = Color.white;
                statusBar.color = Color.white;
                ribbonGold.SetActive(true);
                ribbonSilver.SetActive(false);
                currentCornerIcon.enabled = true;
                currentCornerIcon.sprite = winIcon.sprite;
                currentCornerIcon.material = grayScale;
                statusText.text = "LOST";
                playIcon.enabled = false;
                Circle.gameObject.SetActive(true);
                Circle.color = Color.gray;
                confetti.SetActive(false);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt(ribbonGoldText.text) == 1)
            {
                Debug.LogError("refreshUILOST");
                fadeImage.SetActive(false);
                bgImage.color = Color.white;
                trophyBgImage.color = Color.white;
                statusBar.color = Color.white;
                ribbonGold.SetActive(true);
                ribbonSilver.SetActive(false);
                currentCornerIcon.enabled = true;
                currentCornerIcon.sprite = winIcon.sprite;
                currentCornerIcon.material = grayScale;
                statusText.text = "LOST";
                playIcon.enabled = false;
                Circle.gameObject.SetActive(true);
                Circle.color = Color.gray;
                confetti.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Shows the name and description upper-cased in a modal. Its OKAY callback closes the panel
    /// and clears both LoadGameMenu popup fields.
    /// </summary>
    void showTournamentInfo()
    {
        ModalPanel.Instance().Alert(name.ToUpper(), description.ToUpper(), () =>
        {
            ModalPanel.Instance().ClosePanel();
            LoadGameMenu.instance.showingPTM_popup_from = "";
            LoadGameMenu.instance.showingPTM_popup = false;
            return;
        }, "OKAY");
       
    }

    public void OpenTeamSelectionScreen(){
		foreach ( Tournament stData in TournamentScrollView.instance.tempTournaments ) {
			if ( stData == this )
				stData.isTournamentActive = true;
			else
				stData.isTournamentActive = false;
		}
		isTournamentActive = true;
		// The config is filled from this card before currentTournament is set, and both happen
		// before either screen below is opened, so those screens read the current selection.
		TournamentManager.instance.selectedTournemtIdentifier( this );
		TournamentManager.instance.currentTournament = this;
		if ( !isTournamentWon ) {
			TournamentScrollView.instance.tournamentTeamSelectionScreen.SetActive( true );
			// Start is called directly on the screen's instance so that the team selection is
			// rebuilt each time it opens.
			TournamentTeamSelectionScreen.instance.Start();
		} else
			loadTMatchSelectionScreenFromSavedConfig();

		if ( Prefences.p.IsSoundActive() )
			LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Used for won tournaments. It marks the match list as restored from saved data before
	/// InitializeList runs.
	/// </summary>
	public void loadTMatchSelectionScreenFromSavedConfig(){
		TournamentScrollView.instance.matchSelectScreen.SetActive( true );
		TournamentMatchSelectionScrollView.instance.hasSavedData = true;
		// At most one team, the first whose teamName matches the user team, is removed from the
		// config's team list. The break right after Remove is required, because continuing a
		// foreach over a modified List throws InvalidOperationException.
		foreach ( Team team in TournamentManager.instance.currentTournamentConfig.tournamentTeams ) {
			if ( TournamentManager.instance.currentTournamentConfig.userTeam.teamName == team.teamName ) {
				TournamentManager.instance.currentTournamentConfig.tournamentTeams.Remove( team );
				break;
			}
		}
		TournamentMatchSelectionScrollView.instance.InitializeList( TournamentManager.instance.currentTournamentConfig.matchesCount );
		// userGroupNumber must be a valid index into tournamentPoolGroup, otherwise this line
		// throws.
		TournamentManager.instance.currentTournamentConfig.tournamentPoolGroup[ TournamentManager.instance.currentTournamentConfig.userGroupNumber ].isUserGroup = true;
	}
}
