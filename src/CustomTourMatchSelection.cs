/*
 * Builds the horizontal strip of match cards for the selected custom tour series and sizes the
 * scroll content to fit. InitializeList(count) clears the old cards and creates count + 1 new
 * ones. Each card's state flags are set from the series before the card's own Start renders them.
 * It then resizes the content and sets the screen title. The last card is a winning card for the
 * series result, while the parameterless list, AddNewElement and the name-only InitializeNewItem
 * make plain cards without series state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CustomTourMatchSelection : MonoBehaviour
{

    public static CustomTourMatchSelection instance;


    public int noOfItems;
    public GameObject item;
    public GameObject winningCard;

    public HorizontalLayoutGroup gridLayout;

    public RectTransform scrollContent;

    public ScrollRect scrollRect;
    public GameObject deleteButton;
    public bool hasSavedData;

    public Text screenTitle;
    public int contentFactorHeight;
    public int contentFactorWidth;
    public int gridElementHeight;
    public int gridElementWidth;

    /// <summary>
    /// Content position captured in Awake and restored on every resize, so a rebuilt list starts
    /// from the same place.
    /// </summary>
    Vector3 gridPosition;

    Vector2 scrollStartSize;

    CustomTourMatch tempMatchView;


    Image tempTeamImage;

    private void OnEnable()
    {

    }
    void Awake()
    {
        instance = this;
        gridPosition = scrollContent.localPosition;
    }

    public void ClearOldElement()
    {
        for (int i = 0; i < gridLayout.transform.childCount; i++)
        {
            // Destroy takes effect at end of frame, so the old cards are detached below to keep
            // them out of childCount for SetContentHeight in the same frame.
            Destroy(gridLayout.transform.GetChild(i).gameObject);
        }
        gridLayout.transform.DetachChildren();
    }

    public void SetContentHeight()
    {
        if (gridLayout.transform.childCount > 0)
        {
            // The width covers every card plus the gaps between them: 4 cards of width 300 with
            // spacing 20 give 4 * 300 + 3 * 20 = 1260. The height comes from contentFactorWidth,
            // and with no children the size is left as it was.
            float gridLength = (gridLayout.transform.childCount * gridElementWidth) + ((gridLayout.transform.childCount - 1) * gridLayout.spacing);
            scrollContent.sizeDelta = new Vector2(gridLength, contentFactorWidth);
            scrollContent.localPosition = gridPosition;
        }
    }

    void InitializeList()
    {

        ClearOldElement();
        for (int i = 0; i < noOfItems; i++)
        {
            InitializeNewItem((i + 1).ToString());
        }
        SetContentHeight();
    }


    //generate list of matches based on no of matches selected
    public void InitializeList(int count)
    {

        // The delete button is offered only while the series is unfinished.
        if (CustomTourManager.ctm.selectedSeries.isCompleted)
        {
            deleteButton.SetActive(false);
        }
        else
        {
            deleteButton.SetActive(true);
        }

        ClearOldElement();
        // One extra slot holds the winning card. With count 3 and totalMatches 3, indices 0 to 2
        // become match cards and index 3 the winning card.
        count = count + 1;
        for (int i = 0; i < count; i++)
        {
            InitializeNewItem((i + 1).ToString(), i);
        }

        SetContentHeight();

        screenTitle.text = CustomTourManager.ctm.selectedSeries.seriesName + " SERIES";

    }

    void InitializeNewItem(string name, int index)
    {
        CustomSeries cs = CustomTourManager.ctm.selectedSeries;

        // Indices below totalMatches make match cards; any index at or above it makes a winning
        // card.
        if (index < cs.totalMatches)
        {
            GameObject element = Instantiate(item);
            element.transform.parent = gridLayout.transform;
            element.transform.localScale = Vector3.one;
            element.transform.localPosition = Vector3.zero;
            element.SetActive(true);

            tempMatchView = element.GetComponent<CustomTourMatch>();
            tempMatchView.index = index;

            tempMatchView.isMatchActive = cs.seriesMatches[index].isActive;
            tempMatchView.isMatchCompleted = cs.seriesMatches[index].isCompleted;
            // The card mirrors the series match, with unlocked being the inverse of isLocked.
            tempMatchView.isMatchUnlocked = !cs.seriesMatches[index].isLocked;

            if (tempMatchView.isMatchCompleted == true)
            {
                string result = cs.seriesMatches[index].result;
                // Results other than "won" and "tie" leave the card showing as lost.
                if (result == "won")
                {
                    tempMatchView.isMatchWon = true;
                }
                else if (result == "tie")
                {
                    tempMatchView.isMatchTie = true;
                }
                else
                {
                    tempMatchView.isMatchWon = false;
                }
            }

            // Flags and names come from Match.mmd, so its teams must be set before the list is
            // built.
            tempMatchView.userTeamImage.sprite = Match.mmd.yourTeam.flag;
            tempMatchView.userTeamText.text = Match.mmd.yourTeam.teamName;
            tempMatchView.matchTeamImage.sprite = Match.mmd.opponentTeam.flag;
            tempMatchView.matchTeamText.text = Match.mmd.opponentTeam.teamName;

            // Cards get a 1-based number in their name, which refreshUI shows as the title.
            element.name = "Match " + (index + 1);
        }
        else
        {
            GameObject element = Instantiate(winningCard);
            // refreshUI recognises the winning card by this exact name.
            element.name = "WinningCard";
            element.transform.parent = gridLayout.transform;
            element.transform.localScale = Vector3.one;
            element.transform.localPosition = Vector3.zero;
            element.SetActive(true);

            tempMatchView = element.GetComponent<CustomTourMatch>();
            tempMatchView.index = index;

            if (CustomTourManager.ctm.selectedSeries.isCompleted == true)
            {
                tempMatchView.isMatchUnlocked = true;
                tempMatchView.isMatchCompleted = true;
                tempMatchView.isMatchActive = false;

                if (CustomTourManager.ctm.selectedSeries.isSeriestWon == true)
                {
                    tempMatchView.isMatchWon = true;
                }
                else if (CustomTourManager.ctm.selectedSeries.isSeriestTie == true)
                {
                    tempMatchView.isMatchTie = true;
                }
                else
                {
                    tempMatchView.isMatchWon = false;
                }
            }
            else
            {

                // While the series is unfinished, the winning card counts as active and unlocked,
                // and refreshUI shows the series name on it.
                tempMatchView.isMatchActive = true;
                tempMatchView.isMatchCompleted = false;
                tempMatchView.isMatchUnlocked = true;
            }

            tempMatchView.vsImage.sprite = CustomTourManager.ctm.getTrophyImage(CustomTourManager.ctm.selectedSeries);
        }


    }

    public void saveConfigTestingButton()
    {
        TournamentManager.instance.saveCurrentTournamentConfig();
    }

    void InitializeNewItem(string name)
    {
        GameObject element = Instantiate(item);
        element.name = name;
        element.transform.parent = gridLayout.transform;
        element.transform.localScale = Vector3.one;
        element.SetActive(true);
    }

    IEnumerator MoveTowardsTarget(float time, float from, float target)
    {
        // i runs from 0 to 1 at 1/time per second: time 0.2 gives 5 per second, about 12 frames at
        // 60 fps. Mathf.Lerp clamps i, so the last frame lands exactly on target.
        var i = 0.0f;
        var rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += rate * Time.deltaTime;
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(from, target, i);
            yield return 0;
        }
    }

    public void AddNewElement()
    {
        InitializeNewItem((gridLayout.transform.childCount + 1).ToString());
        SetContentHeight();
        // Scrolls back to the left end over 0.2 seconds.
        StartCoroutine(MoveTowardsTarget(.2f, scrollRect.horizontalNormalizedPosition, 0));
    }
}
