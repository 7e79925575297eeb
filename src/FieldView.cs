/*
 * Drives the fielding radar and the larger field-selector panel. It maps the world x and z
 * positions of fielders, batsmen, runner, ball, bowler and keeper onto UI marker children, scaling
 * each by panel size divided by a 75 by 75 ground. zoomOutRadar pauses the game and opens the
 * selector with a previewed arrangement. The prev/next and manual/preset handlers change that
 * preview, and zoomInRadar applies it through FieldManager, resumes time and sends an analytics
 * event. Scale factors and panel sizes computed in updatePlayerPos_ are shared state that
 * setBowlerAndKeeper and setFielderPositions read, so markers are placed correctly only after that
 * method has run with the radar visible.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine;

public class FieldView : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake; onClickPreset reaches the selector panel through it.
	/// </summary>
	public static FieldView instance;

	/// <summary>
	/// True while the selector is open and Time.timeScale is 0; zoomOutRadar sets it and
	/// zoomInRadar clears it.
	/// </summary>
	public bool isZoomed;
	/// <summary>
	/// Index into FieldManager.fm.fieldArrangements of the previewed preset. The cycling handlers
	/// keep it in 17..Length-2 in test mode and 0..Length-16 otherwise, and the last entry is
	/// reserved for the manual layout.
	/// </summary>
	public int arrangementIndex;

	public GameObject radarOrigin;
	public GameObject allButtons;
	public GameObject boundaryRadar;
	public GameObject boundarySelector;
	public GameObject selector;

	public GameObject fldSelectorOrigin;

	public GameObject radarRoot;
	public CanvasGroup radarRootCanvasG;
	public GameObject dropShadow;

	public GameObject fldSelectorPanel;

	public Image fieldRadarImage;
	public Animator FTUEBreathAnimator;

	public float screenW, screenH;
	public Vector3[] batsManOnRadar;

	public GameObject preField, nxtField;
	public GameObject fieldName;
	public GameObject selectbtn, presetbtn, manualbtn;

	public Vector2 groundSize;
	public Image highlightPreset, highlightManual;

	public Sprite selectorLefty, selectorRighty;

	/// <summary>
	/// Set true in Start. While true, zoomOutRadar shows only a CLOSE button and the prev/next
	/// handlers redraw without changing arrangementIndex.
	/// </summary>
	private bool _isFieldChangingLocked = false;

    public bool isFieldChangingLocked
	{
		get { return _isFieldChangingLocked; }
		set { _isFieldChangingLocked = value; }
	}

	private Transform radarTransform;
	private Transform fldSelectorTransform;
	/// <summary>
	/// Sixteen marker slots filled from the radar's first 16 children in Awake. Fielders are filled
	/// from index 0 upward, 9 is the bowler, 10 the keeper, 11 and 12 give the x and y extents used
	/// for scaling, 13 is the batsman, 14 the runner and 15 the ball.
	/// </summary>
	public RectTransform[] childRectTransforms;
	public RectTransform[] fldSelectorChildRectTransforms;

	public Vector2 radarSize;
	public Vector2 fldRadarSize;
	/// <summary>
	/// Panel units per ground unit. For example, if child 11 sits at x = 150, the factor is 150 /
	/// 75 = 2, so a player at world x = 30 is drawn at 60.
	/// </summary>
	public float radarSizeByGroundSizeX, radarSizeByGroundSizeY;
	public float fldSelectorSizeByGroundSizeX, fldSelectorSizeByGroundSizeY;

	public Vector3 temp;

	void Awake()
	{
		instance = this;

		// Get RectTransform of Childs
		radarTransform = radarOrigin.transform;

		// Both panels need at least 16 children in the slot order described above, since each
		// index is read by position.
		childRectTransforms = new RectTransform[16];
		for (var i = 0; i < 16; i++)
		{
			childRectTransforms[i] = radarTransform.GetChild(i).GetComponent<RectTransform>();
		}

		fldSelectorTransform = fldSelectorOrigin.transform;

		fldSelectorChildRectTransforms = new RectTransform[16];
		for (var i = 0; i < 16; i++)
		{
			fldSelectorChildRectTransforms[i] = fldSelectorTransform.GetChild(i).GetComponent<RectTransform>();
		}
	}

	// Use this for initialization
	void Start()
	{
		// In save mode arrangementIndex keeps the value it already had instead of the manager's
		// active index.
		if(!SaveMode.instance.isUserPlayingSaveMode)
			arrangementIndex = FieldManager.fm.activeIndex;

		screenH = Screen.height; screenW = Screen.width;

		isZoomed = false;
        isFieldChangingLocked = true;

        allButtons.SetActive(false);
		selectbtn.SetActive(false);
		fieldName.SetActive(false);

		// Divisor for every world-to-panel conversion; both axes use the same 75-unit extent.
		groundSize = new Vector2(75.0f, 75.0f);

		// Cleared here, then zoomOutRadar stores the active arrangement's name so zoomInRadar can
		// tell whether the preset changed.
		PlayerPrefs.SetString("Pre_Field_Arr", "");
	}

	/// <summary>
	/// Makes the radar visible and clickable, highlights the current fielding type, hides the
	/// boundary rings in test mode and picks the selector sprite for the batsman's hand.
	/// </summary>
	public void showFieldRadar()
	{
		radarRootCanvasG.blocksRaycasts = true;
		radarRootCanvasG.alpha = 1;
		TutorialManager.instance.showRadarZoomInfo();

        if (Match.mmd.selectedFieldingType == "manual")
		{
			highlightPreset.enabled = false;
			highlightManual.enabled = true;
		}
		else
		{
			highlightPreset.enabled = true;
			highlightManual.enabled = false;
		}

		if (Match.mmd.gameMode.mode == Mode.TEST)
		{
			boundaryRadar.SetActive(false);
			boundarySelector.SetActive(false);
		}
		else
		{
			boundaryRadar.SetActive(true);
			boundarySelector.SetActive(true);
		}

		if (Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded)
		{
			selector.GetComponent<Image>().sprite = selectorRighty;
		}
		else
		{
			selector.GetComponent<Image>().sprite = selectorLefty;
		}
	}

	public void hideFieldRadar()
	{
		// Closing the selector first applies the field, but for an invalid manual layout
		// zoomInRadar returns early and isZoomed stays true.
		if (isZoomed)
			zoomInRadar();

		// The selector stays open and the game paused when the manual layout is invalid, so the
		// radar is kept visible.
		if (isZoomed)
			return;

		radarRootCanvasG.blocksRaycasts = false;
		radarRootCanvasG.alpha = 0;
		TutorialManager.instance.hideRadarZoomInfo();

		fldSelectorOrigin.GetComponent<GraphicRaycaster>().enabled = false;
	}

	/// <summary>
	/// Runs only while the selector is closed and the radar is nearly opaque (alpha above 0.9), so
	/// an open selector keeps showing the previewed arrangement rather than live positions.
	/// </summary>
	public void updatePlayerPos_()
	{
		if (!isZoomed)
		{
			if (radarRootCanvasG.alpha > 0.9f)
			{
				// Update Radar Player Positions
				radarSize = new Vector2(radarTransform.GetChild(11).localPosition.x, radarTransform.GetChild(12).localPosition.y);
				// Recomputed on every call so a resized panel rescales the markers.
				radarSizeByGroundSizeX = (radarSize.x / groundSize.x);
				radarSizeByGroundSizeY = (radarSize.y / groundSize.y);

				Innings tempInn = Match.mmd.currentInnings;
				int tempMarkerCount = 0;

				// Each player with role "fielder3" takes the next marker slot in roster order,
				// starting at 0.
				for (var i = 0; i < tempInn.bowlingTeam.rosterPlayers.Length; i++)
				{
					if (tempInn.bowlingTeam.rosterPlayers[i].playerRole == "fielder3")
					{
						temp = tempInn.bowlingTeam.rosterPlayers[i].transform.position;
						childRectTransforms[tempMarkerCount].localPosition
							= new Vector2((temp.x) * (radarSizeByGroundSizeX), (temp.z) * (radarSizeByGroundSizeY));
						tempMarkerCount = tempMarkerCount + 1;
					}
				}

				temp = tempInn.battingTeam.currentBatsman.transform.position;
				childRectTransforms[13].localPosition
					= new Vector2((temp.x) * (radarSizeByGroundSizeX), (temp.z) * (radarSizeByGroundSizeY));

				temp = tempInn.battingTeam.runner.transform.position;
				childRectTransforms[14].localPosition
					= new Vector2((temp.x) * (radarSizeByGroundSizeX), (temp.z) * (radarSizeByGroundSizeY));

				temp = BallInformationHolder.ballInfo.transform.position;
				childRectTransforms[15].localPosition
					= new Vector2((temp.x) * (radarSizeByGroundSizeX), (temp.z) * (radarSizeByGroundSizeY));


				// Update FieldSelector Player Positions
				fldRadarSize = new Vector2(fldSelectorTransform.GetChild(11).localPosition.x, fldSelectorTransform.GetChild(12).localPosition.y);
				// The selector panel has its own extents in children 11 and 12, so it gets
				// separate scale factors.
				fldSelectorSizeByGroundSizeX = (fldRadarSize.x / groundSize.x);
				fldSelectorSizeByGroundSizeY = (fldRadarSize.y / groundSize.y);

				tempMarkerCount = 0;

				for (var i = 0; i < tempInn.bowlingTeam.rosterPlayers.Length; i++)
				{
					if (tempInn.bowlingTeam.rosterPlayers[i].playerRole == "fielder3")
					{
						temp = tempInn.bowlingTeam.rosterPlayers[i].transform.position;
						fldSelectorChildRectTransforms[tempMarkerCount].localPosition
							= new Vector2((temp.x) * (fldSelectorSizeByGroundSizeX), (temp.z) * (fldSelectorSizeByGroundSizeY));
						tempMarkerCount = tempMarkerCount + 1;
					}
				}

				temp = tempInn.battingTeam.currentBatsman.transform.position;
				fldSelectorChildRectTransforms[13].localPosition
					= new Vector2((temp.x) * (fldSelectorSizeByGroundSizeX), (temp.z) * (fldSelectorSizeByGroundSizeY));

				temp = tempInn.battingTeam.runner.transform.position;
				fldSelectorChildRectTransforms[14].localPosition
					= new Vector2((temp.x) * (fldSelectorSizeByGroundSizeX), (temp.z) * (fldSelectorSizeByGroundSizeY));

				temp = BallInformationHolder.ballInfo.transform.position;
				fldSelectorChildRectTransforms[15].localPosition
					= new Vector2((temp.x) * (fldSelectorSizeByGroundSizeX), (temp.z) * (fldSelectorSizeByGroundSizeY));

				// Reuses the factors just computed for both panels.
				setBowlerAndKeeper();
			}
		}
	}

	public void zoomOutRadar()
	{
		// On the first ball of over 1 during the tutorial with the AI batting, returns before
		// opening the selector or sending the analytics event.
		if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.isAIBatting && Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 1)
		{
			// First ball FTUE, Prevent Field Change
			return;
		}
		else
		{
			if (!isZoomed)
			{
				// Pauses the simulation while the field is edited; zoomInRadar restores the normal
				// time scale.
				Time.timeScale = 0;
				isZoomed = true;

				//ALL BUTTON
				allButtons.SetActive(true);
				// CHANGE BUTTONS [PRESET / MANUAL]

				if (!Match.mmd.currentInnings.isAIBowling && !isFieldChangingLocked)
				{
					
					if (Match.mmd.selectedFieldingType == "preset")
					{
						preField.SetActive(true);
						nxtField.SetActive(true);
					}
					else
					{
						preField.SetActive(false);
						nxtField.SetActive(false);
					}

					if (TutorialManager.IsFTUEActive && Match.mmd.currentInnings.overManager.currentOver.overNo == 1 && Match.mmd.currentInnings.overManager.currentOver.balls.Count == 1)
					{
						//DO NOTHING
					}
				}
				else
				{
					preField.SetActive(false);
					nxtField.SetActive(false);
				}
                
				fieldName.SetActive(true);
				selectbtn.SetActive(true);

				// These calls set highlights, raycaster and preview for the current type; the
				// block below then overrides them when the user cannot change the field.
				if (Match.mmd.selectedFieldingType == "manual")
				{
					onClickManual();
				}
				else
				{
					onClickPreset();
				}
				

				// In read-only mode the selector only shows the field: it hides the type and cycle
				// buttons and disables pointer input on the panel.
				if (Match.mmd.currentInnings.isAIBowling || isFieldChangingLocked)
				{
					selectbtn.GetComponentInChildren<Text>().text = "CLOSE";
					manualbtn.SetActive(false);
					presetbtn.SetActive(false);
					preField.SetActive(false);
					nxtField.SetActive(false);
					fldSelectorOrigin.GetComponent<GraphicRaycaster>().enabled = false;
				}
				else
				{
					manualbtn.SetActive(true);
					presetbtn.SetActive(true);
					selectbtn.GetComponentInChildren<Text>().text = "APPLY";
				}

				// Shows what zoomInRadar applies: the AI's current field, the manual layout or the
				// chosen preset.
				int shownIndex = Match.mmd.currentInnings.isAIBowling ? FieldManager.fm.activeIndex
					: Match.mmd.selectedFieldingType == "manual" ? FieldManager.fm.fieldArrangements.Length - 1
					: arrangementIndex;
				setFielderPositions(shownIndex);
				setBowlerAndKeeper();
				fieldName.GetComponent<Text>().text =
					FieldManager.fm.fieldArrangements[shownIndex].arrangementName ?? "";

				// The radar image is fully opaque while open; zoomInRadar dims it back to 0.5.
				var tempColor = fieldRadarImage.color;
				tempColor.a = 1;
				fieldRadarImage.color = tempColor;
				fldSelectorPanel.SetActive(true);
			}

			// Sent on every call, including when the selector was already open.
			evAction = "FieldingScreenLoaded";
			selectedArrangementName = FieldManager.fm.fieldArrangements[FieldManager.fm.activeIndex].arrangementName;
			AnalyticsEventSystem.instance.FieldingEvent(selectedArrangementName,noOfTimeFieldChanges.ToString(),evAction,Match.mmd.matchUniqueKey);
			// Recorded for the change check in zoomInRadar.
			PlayerPrefs.SetString("Pre_Field_Arr", FieldManager.fm.fieldArrangements[FieldManager.fm.activeIndex].arrangementName);
		}
	}

	string evAction;
	string selectedArrangementName;
	/// <summary>
	/// Counts applies treated as changes during this component's lifetime and is reported with each
	/// event.
	/// </summary>
	int noOfTimeFieldChanges;
	public void zoomInRadar()
	{
		if (Match.mmd.selectedFieldingType == "manual")
		{
			// Leaves the selector open and the game paused until the manual layout passes
			// validation.
			if (!ManualFielding.instance.checkIfFieldArrangementIsCorrect())
			{
				return;
			}
		}

		if (isZoomed)
		{
			Time.timeScale = CustomBuildSettings.timeScale_Normal;
			isZoomed = false;

			if (!Match.mmd.currentInnings.isAIBowling)
			{
				if (Match.mmd.selectedFieldingType == "manual")
				{
					// The manual layout lives in the last arrangement slot.
					FieldManager.fm.assignFielderPositions(Match.mmd.currentInnings.bowlingTeam.rosterPlayers,
						FieldManager.fm.fieldArrangements[FieldManager.fm.fieldArrangements.Length - 1]);
				}
				else
				{
					FieldManager.fm.assignFielderPositions(Match.mmd.currentInnings.bowlingTeam.rosterPlayers,
						FieldManager.fm.fieldArrangements[arrangementIndex]);
				}
			}
			else
			{
				// When the AI bowls, its current arrangement is reapplied unchanged.
				FieldManager.fm.assignFielderPositions(Match.mmd.currentInnings.bowlingTeam.rosterPlayers,
					FieldManager.fm.currentArrangement);
			}

			// Places fielders at once so the resumed play starts from the applied layout.
			FieldManager.fm.moveToFieldingPositionsInstantly();

			fieldName.SetActive(false);
			selectbtn.SetActive(false);
			allButtons.SetActive(false);

			var tempColor = fieldRadarImage.color;
			tempColor.a = 0.5f;
			fieldRadarImage.color = tempColor;
			fldSelectorPanel.SetActive(false);
		}

		// Analytics runs even when the selector was not open, as long as the user is bowling.
		if (!Match.mmd.currentInnings.isAIBowling)
		{
			if (Match.mmd.selectedFieldingType == "manual")
			{
				noOfTimeFieldChanges = noOfTimeFieldChanges + 1;
				evAction = "FieldingChanged";
				selectedArrangementName = "CUSTOM";
			}
			else
			{
				// A preset counts as a change only when the active arrangement's name differs from
				// the one stored when the selector opened.
				if (PlayerPrefs.GetString("Pre_Field_Arr") != FieldManager.fm.fieldArrangements[FieldManager.fm.activeIndex].arrangementName)
				{
					noOfTimeFieldChanges = noOfTimeFieldChanges + 1;
					evAction = "FieldingChanged";
				}
				else
				{
					evAction = "FieldingScreenLoaded";
				}
				selectedArrangementName = FieldManager.fm.fieldArrangements[FieldManager.fm.activeIndex].arrangementName;
			}

			AnalyticsEventSystem.instance.FieldingEvent(selectedArrangementName, noOfTimeFieldChanges.ToString(), evAction,Match.mmd.matchUniqueKey);
		}
	}

	/// <summary>
	/// Steps back one preset with wraparound. For example, with 30 arrangements, test mode goes
	/// from 17 to 28 and other modes go from 0 to 14. It always switches the type to preset, even
	/// when locked.
	/// </summary>
	public void changeFieldPre_()
	{
		if (Match.mmd.currentInnings.isAIBowling)
			return;

		Match.mmd.selectedFieldingType = "preset";

		// When locked, the index stays the same but the markers are still redrawn.
		if (!isFieldChangingLocked)
		{
			if (Match.mmd.gameMode.mode == Mode.TEST)
			{
				if (arrangementIndex > 17)
					arrangementIndex--;
				else
					arrangementIndex = FieldManager.fm.fieldArrangements.Length - 2;
			}
			else
			{
				if (arrangementIndex > 0)
					arrangementIndex--;
				else
					arrangementIndex = FieldManager.fm.fieldArrangements.Length - 16;
			}
		}
		setFielderPositions(arrangementIndex);
		setBowlerAndKeeper();
	}

	/// <summary>
	/// Steps forward with wraparound. For example, with 30 arrangements in other modes, 14 goes to
	/// 0; in test mode, 28 goes to 17.
	/// </summary>
	public void changeFieldNext_()
	{
		if (Match.mmd.currentInnings.isAIBowling)
			return;

		Match.mmd.selectedFieldingType = "preset";

		if (!isFieldChangingLocked)
		{
			if (Match.mmd.gameMode.mode == Mode.TEST)
			{
				if (arrangementIndex < FieldManager.fm.fieldArrangements.Length - 2)
					arrangementIndex++;
				else
					arrangementIndex = 17;
			}
			else
			{
				if (arrangementIndex < FieldManager.fm.fieldArrangements.Length - 16)
					arrangementIndex++;
				else
					arrangementIndex = 0;
			}
		}
		setFielderPositions(arrangementIndex);
		setBowlerAndKeeper();
	}

	/// <summary>
	/// Switches to the manual layout and enables the panel's GraphicRaycaster so its markers
	/// receive pointer input.
	/// </summary>
	public void onClickManual()
	{
		preField.SetActive(false);
		nxtField.SetActive(false);

		Match.mmd.selectedFieldingType = "manual";
		ManualFielding.instance.warningMessage.alpha = 0;

		fldSelectorOrigin.GetComponent<GraphicRaycaster>().enabled = true;
		highlightPreset.enabled = false;
		highlightManual.enabled = true;

		// Previews the reserved last slot, which zoomInRadar applies for manual fielding.
		var last = FieldManager.fm.fieldArrangements.Length - 1;
		setFielderPositions(last);
		setBowlerAndKeeper();
	}

	/// <summary>
	/// Shows the cycle buttons and preset highlight only when the user bowls. It always disables
	/// pointer input on the panel and previews arrangementIndex.
	/// </summary>
	public void onClickPreset()
	{
		ManualFielding.instance.warningMessage.alpha = 0;
		if (!Match.mmd.currentInnings.isAIBowling)
		{

			preField.SetActive(true);
			nxtField.SetActive(true);

			highlightPreset.enabled = true;
			highlightManual.enabled = false;
		}
		Match.mmd.selectedFieldingType = "preset";
		fldSelectorOrigin.GetComponent<GraphicRaycaster>().enabled = false;

		setFielderPositions(arrangementIndex);
		setBowlerAndKeeper();

		// Restores the normal colour on the first nine selector markers so any colouring from
		// manual editing does not carry over.
		for (var i = 0; i < 9; i++)
		{
			instance.fldSelectorOrigin.transform.GetChild(i).GetComponent<Image>().color
				= ManualFielding.instance.normalMarkerColor;
		}
	}

	/// <summary>
	/// Draws the live bowler in slot 9 and keeper in slot 10 on both panels. It uses the factors
	/// last set by updatePlayerPos_, which stay zero until that method has run.
	/// </summary>
	private void setBowlerAndKeeper()
	{
		Innings inn = Match.mmd.currentInnings;

		temp = inn.bowlingTeam.currentBowler.transform.position;
		childRectTransforms[9].localPosition =
			new Vector2((temp.x) * (radarSizeByGroundSizeX), (temp.z) * (radarSizeByGroundSizeY));

		fldSelectorChildRectTransforms[9].localPosition =
			new Vector2((temp.x) * (fldSelectorSizeByGroundSizeX), (temp.z) * (fldSelectorSizeByGroundSizeY));

		temp = inn.bowlingTeam.wicketKeeper.transform.position;
		childRectTransforms[10].localPosition =
			new Vector2((temp.x) * (radarSizeByGroundSizeX), (temp.z) * (radarSizeByGroundSizeY));

		fldSelectorChildRectTransforms[10].localPosition =
			new Vector2((temp.x) * (fldSelectorSizeByGroundSizeX), (temp.z) * (fldSelectorSizeByGroundSizeY));
	}

	/// <summary>
	/// Draws the arrangement's fielding positions into slots 0 upward on both panels, mirroring x
	/// for a left-handed batsman. For example, with radarSize.x of 150, a position at x = 30
	/// becomes 60, or -60 for a left-hander.
	/// </summary>
	private void setFielderPositions(int argIndex)
	{
		for (var i = 0; i < FieldManager.fm.fieldArrangements[argIndex].fieldPositions.Length; i++)
		{
			temp = FieldManager.fm.fieldArrangements[argIndex].fieldPositions[i].position;
			float tmpX = temp.x * radarSize.x / groundSize.x;
			float tmpZ = temp.z * radarSize.y / groundSize.y;
			childRectTransforms[i].localPosition
				= new Vector2(Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? (tmpX) : (-tmpX),
					tmpZ);

			// Set inside the loop, so an arrangement with no positions leaves the previous name
			// showing.
			fieldName.GetComponent<Text>().text =
				FieldManager.fm.fieldArrangements[argIndex].arrangementName ?? "";
		}


		// Same conversion for the selector panel, using the extents stored in fldRadarSize.
		for (var j = 0; j < FieldManager.fm.fieldArrangements[argIndex].fieldPositions.Length; j++)
		{
			temp = FieldManager.fm.fieldArrangements[argIndex].fieldPositions[j].position;
			float tmpX = temp.x * fldRadarSize.x / groundSize.x;
			float tmpZ = temp.z * fldRadarSize.y / groundSize.y;
			fldSelectorChildRectTransforms[j].localPosition =
				new Vector2(Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? (tmpX) : (-tmpX),
					tmpZ);

			fieldName.GetComponent<Text>().text =
				FieldManager.fm.fieldArrangements[argIndex].arrangementName ?? "";
		}
	}
}
