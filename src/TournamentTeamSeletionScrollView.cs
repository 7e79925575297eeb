/*
 * Builds a horizontal row of tournament team entries by cloning a template item under a grid
 * layout, then widens the scroll content to fit them. The indexed build resets the current
 * tournament config first. It then names each entry after the team at that index in
 * Tournament.instance, gives it the matching flag, and adds the matching AllTeamData team to the
 * config, making IND the user team. Awake publishes a static instance for other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TournamentTeamSeletionScrollView : MonoBehaviour {

    public static TournamentTeamSeletionScrollView instance;

    public int noOfItems;
    public GameObject item;
    public GridLayoutGroup gridLayout;
    public RectTransform scrollContent;
    public ScrollRect scrollRect;
    Vector2 scrollStartSize;
    Tournament tempTournament;
    Image tempTeamImage;

    private void OnEnable () {
    }

    private void Awake () {
        instance = this;
    }

    public void ClearOldElement () {
        // Walking backwards keeps the remaining indices valid while children are detached.
        // Detaching before Destroy matters because Destroy is deferred, so childCount drops at
        // once and a rebuild counts only new items.
        for (int i = gridLayout.transform.childCount - 1; i >= 0; i--) {
            GameObject oldElement = gridLayout.transform.GetChild (i).gameObject;
            oldElement.transform.SetParent (null);
            Destroy (oldElement);
        }
    }

    public void SetContentHeight () {

        // Example: 4 children, cell width 200, spacing 20 gives 800 + 60 - 180 = 680 wide; height
        // is fixed at 200.
        float width = (gridLayout.transform.childCount * gridLayout.cellSize.x) + ((gridLayout.transform.childCount - 1) * gridLayout.spacing.x) - 180;
        scrollContent.sizeDelta = new Vector2 (width, 200);
    }

    void InitializeList () {
        ClearOldElement ();
        for (int i = 0; i < noOfItems; i++) {
            InitializeNewItem ((i + 1).ToString ());
        }
        SetContentHeight ();
    }

    public void InitializeList (int count) {
        // Reset before rebuilding so teams from an earlier call are not added twice; userTeam
        // stays null unless IND appears.
        TournamentManager.instance.currentTournamentConfig.userTeam = null;
        TournamentManager.instance.currentTournamentConfig.tournamentTeams.Clear ();
        ClearOldElement ();
        for (int i = 0; i < count; i++) {
            InitializeNewItem ((i + 1).ToString (), i);
        }
        SetContentHeight ();
    }

    /// <summary>
    /// index must be within Tournament.instance.tournamentTeams, since it selects the team name.
    /// </summary>
    void InitializeNewItem (string name, int index) {
        GameObject newItem = Instantiate (item);
        newItem.name = name;
        newItem.transform.parent = gridLayout.transform;
        newItem.transform.localScale = Vector3.one;
        newItem.SetActive (true);
        tempTeamImage = newItem.GetComponent<Image> ();
        // Replaces the numeric placeholder name; if no team matches, the entry keeps the
        // template's sprite.
        newItem.name = Tournament.instance.tournamentTeams[index].teamName;
            for (int i = 0; i<AllTeamData.atd.allTeams.Length; i++) {
                if (AllTeamData.atd.allTeams[i].teamName == newItem.name) {
                    tempTeamImage.sprite = AllTeamData.atd.allTeams[i].flag;
                }
            }

        TournamentTeamView.instance.teamName = newItem.name;
        for (int j = 0; j < AllTeamData.atd.allTeams.Length; j++) {
            if (AllTeamData.atd.allTeams[j].teamName == "IND" && newItem.name == "IND") {
                TournamentManager.instance.currentTournamentConfig.userTeam = AllTeamData.atd.allTeams[j];
            }            
            if (AllTeamData.atd.allTeams[j].teamName == newItem.name) {
                // Every allTeams entry with this name is added, so repeated names in allTeams add
                // repeated teams.
                TournamentManager.instance.currentTournamentConfig.tournamentTeams.Add (AllTeamData.atd.allTeams[j]);
            }
        }

        if (Tournament.instance.isTournamentActive) {
            Tournament.instance.refresh();
        }
    }

    void InitializeNewItem (string name) {
        GameObject newItem = Instantiate (item);
        newItem.name = name;
        newItem.transform.parent = gridLayout.transform;
        newItem.transform.localScale = Vector3.one;
        newItem.SetActive (true);
    }

    IEnumerator MoveTowardsTarget (float time, float from, float target) {
        float i = 0.0f;
        float rate = 1.0f / time;
        while (i < 1.0f) {
            // i advances by deltaTime / time each frame, so with time 0.2 the lerp finishes after
            // about 0.2 seconds; Mathf.Lerp clamps i, so an overshoot past 1 lands exactly on
            // target.
            i += rate * Time.deltaTime;
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp (from, target, i);
            yield return 0;
        }
    }

    public void AddNewElement () {
        // Labels the new entry one past the current child count, e.g. "5" when four exist.
        InitializeNewItem ((gridLayout.transform.childCount + 1).ToString ());
        SetContentHeight ();
        StartCoroutine (MoveTowardsTarget (0.2f, scrollRect.horizontalNormalizedPosition, 0f));
    }
}
