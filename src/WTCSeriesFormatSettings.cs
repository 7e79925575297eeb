/*
 * Runs the format screen where the player picks overs, difficulty and number of matches for the
 * selected WTC series, and stages both captains' 3D models beside it. Show fills the difficulty
 * labels, builds three button rows through generateView, then calls setPlayers. Each row calls
 * back into a select function that writes the choice straight into
 * WTCManager.instance.wtcTour.selectedSeries. GOTOMatchSelectionScreen saves the tour before
 * leaving, and resetPlayers undoes what setPlayers staged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class WTCSeriesFormatSettings : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at whichever copy of this screen woke last.
    /// </summary>
    public static WTCSeriesFormatSettings instance;
    public Text teamName;
    public HorizontalButtonsLayout overLayout;
    public HorizontalButtonsLayout difficultyLayout;
    public HorizontalButtonsLayout matchesLayout;



    public Image teamImage;
    public Sprite spriteOff;

    public Font selectedFont;
    public Font normalFont;
    /// <summary>
    /// Filled only in Show. generateView and selectDifficultyFunction index it, so calling either
    /// before Show throws a NullReferenceException.
    /// </summary>
    string[] diffModes;

    #region Player_Renderer
    /// <summary>
    /// Taken from the PlayerGOholder pool in setPlayers. resetPlayers checks p1 for null to tell
    /// whether setPlayers has run.
    /// </summary>
    public Player p1;
    public Player p2;
    public Transform yourPlayerModelPlaceHolder;
    public Transform opponentPlayerModelPlaceHolder;
    #endregion Player_Renderer


    #region Unity_Callback_Functions
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }
    #endregion Unity_Callback_Functions

    #region Basic_Fucntions
    public void Show()
    {
        // The button labels and the stored difficulty string both come from this array, so index 0
        // maps to "EASY", 1 to "MEDIUM" and 2 to "HARD".
        diffModes = new string[] { "EASY", "MEDIUM", "HARD" };
        generateView();
        // Match.mmd must already hold both teams. Their names are looked up as short names in
        // AllTeamData.
        setPlayers(Match.mmd.yourTeam.teamName, Match.mmd.opponentTeam.teamName);
    }
    public void setPlayers(string yourTeamName, string oppoTeamName)
    {
        // Both models come from the same pool: p1 shows your captain and p2 the opponent's.
        p1 = PlayerGOholder.pp.getPlayer();
        p2 = PlayerGOholder.pp.getPlayer();
        Debug.Log("Yourteam name " + yourTeamName);
        Debug.Log("opponent name " + oppoTeamName);
        PlayerRenderTextureMenu.prt.show();
        yourPlayerModelPlaceHolder = PlayerRenderTextureMenu.prt.idle1;
        opponentPlayerModelPlaceHolder = PlayerRenderTextureMenu.prt.idle2;
        // The model definition is found from the captain's keyName plus modelConfig, and the same
        // modelConfig is passed again to createPlayer.
        ModelDefination primaryKey = AllModelDefinations.amd.getModelDefination
                            (AllTeamData.atd.getTestTeamFromShortName(yourTeamName).
                            captainPlayerInfo.keyName,
                            AllTeamData.atd.getTestTeamFromShortName(yourTeamName).
                            captainPlayerInfo.modelConfig);
        p1.createPlayer(primaryKey, AllTeamData.atd.getTestTeamFromShortName(yourTeamName).captainPlayerInfo.modelConfig);
        p1.transform.SetPositionAndRotation(yourPlayerModelPlaceHolder.position, yourPlayerModelPlaceHolder.rotation);
        p2.transform.SetPositionAndRotation(opponentPlayerModelPlaceHolder.position, opponentPlayerModelPlaceHolder.rotation);

        // Zeroing the animator's local position keeps each model centred on its placeholder after
        // the root has been moved.
        p1.animator.transform.localPosition = new Vector3(0f, 0f, 0f);
        p2.animator.transform.localPosition = new Vector3(0f, 0f, 0f);

        // WalkNumber chooses which free animation the Play_FreeAnimations trigger plays: p1 uses 6
        // and p2 uses 5.
        p1.animator.SetInteger(AnHash.WalkNumber, 6);
        p1.animator.SetTrigger(AnHash.Play_FreeAnimations);
        p1.playerRenderer.createHighPolyRole("Batsman0");
        p1.animator.SetInteger(AnHash.WalkNumber, 6);
        p1.animator.SetTrigger(AnHash.Play_FreeAnimations);
        // Advancing the animator by 1.5 seconds makes the model appear mid-animation at once
        // instead of at its first frame.
        p1.animator.Update(1.5f);
        p1.animator.speed = 1f;
        p1.playerRenderer.ShowDemobatInHand();
        p2.createPlayer(AllModelDefinations.amd.getModelDefination
                            (AllTeamData.atd.getTestTeamFromShortName(oppoTeamName).
                            captainPlayerInfo.keyName, AllTeamData.atd.getTestTeamFromShortName(oppoTeamName).
                            captainPlayerInfo.modelConfig), AllTeamData.atd.getTestTeamFromShortName(oppoTeamName).captainPlayerInfo.modelConfig);
        p2.animator.SetInteger(AnHash.WalkNumber, 5);
        p2.animator.SetTrigger(AnHash.Play_FreeAnimations);
        p2.playerRenderer.createHighPolyRole("fielder3");
        p2.animator.SetInteger(AnHash.WalkNumber, 5);
        p2.animator.SetTrigger(AnHash.Play_FreeAnimations);
        p2.animator.Update(1.5f);
        p2.animator.speed = 1f;
        p2.playerRenderer.showDemoBallInHand();
    }

    /// <summary>
    /// A null p1 means setPlayers never ran, so there is nothing to hide.
    /// </summary>
    public void resetPlayers()
    {
        if (p1 == null)
        {
            return;
        }
        // The players are parked 5000 units along +x rather than destroyed, and the render texture
        // view is then hidden.
        p1.transform.position = Vector3.right * 5000f;
        p2.transform.position = Vector3.right * 5000f;
        PlayerGOholder.pp.hideDemoBallInHand();
        PlayerRenderTextureMenu.prt.hide();
    }

    /// <summary>
    /// Each row gets one button per allowed value, is labelled with those values, and then has its
    /// default index clicked. For example, allowedOvers {5, 10, 20} with defaultOverIndex 1 gives
    /// three buttons with 10 preselected.
    /// </summary>
    public void generateView()
    {
        overLayout.setLayout(Match.mmd.gameMode.allowedOvers.Length, selectOversFunction);
        for (int i = 0; i < overLayout.childCount; i++)
        {
            overLayout.setText(i, Match.mmd.gameMode.allowedOvers[i].ToString());
        }
        overLayout.ButtonClick(Match.mmd.gameMode.defaultOverIndex);


        difficultyLayout.setLayout(diffModes.Length, selectDifficultyFunction);
        for (int i = 0; i < difficultyLayout.childCount; i++)
        {
            difficultyLayout.setText(i, diffModes[i]);
        }
        difficultyLayout.ButtonClick(Match.mmd.gameMode.difficultyD.index);

        matchesLayout.setLayout(WTCManager.instance.allowedMatches.Length, selectMatchesFunction);
        for (int i = 0; i < matchesLayout.childCount; i++)
        {
            matchesLayout.setText(i, WTCManager.instance.allowedMatches[i].ToString());
        }
        matchesLayout.ButtonClick(WTCManager.instance.defaultMatchIndex);

        // Writes the selected series back into the tour list at its own seriesIndex, so the list
        // entry matches what this screen edits.
        WTCManager.instance.wtcTour.wtcSeries[WTCManager.instance.wtcTour.selectedSeries.seriesIndex] = WTCManager.instance.wtcTour.selectedSeries;
    }

    #region LayoutUpdates
    /// <summary>
    /// Stores the overs value itself, not the button index, on the selected series.
    /// </summary>
    void selectOversFunction(int index)
    {
        WTCManager.instance.wtcTour.selectedSeries.oversInMatch = Match.mmd.gameMode.allowedOvers[index];

        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        }
    }

    void selectDifficultyFunction(int index)
    {
        WTCManager.instance.wtcTour.selectedSeries.difficulty = diffModes[index];
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Changing the match count rebuilds the match list from scratch, restarts at match 0 and
    /// unlocks only that first match. GetMatchList must return at least one entry, or the [0]
    /// access throws.
    /// </summary>
    void selectMatchesFunction(int index)
    {
        WTCManager.instance.wtcTour.selectedSeries.totalMatches = WTCManager.instance.allowedMatches[index];
        WTCManager.instance.wtcTour.selectedSeries.seriesMatches = WTCManager.instance.GetMatchList(WTCManager.instance.wtcTour.selectedSeries.totalMatches);
        WTCManager.instance.wtcTour.selectedSeries.currentMatchIndex = 0;
        WTCManager.instance.wtcTour.selectedSeries.seriesMatches[0].isLocked = false;
        if (Prefences.p.IsSoundActive())
        {
            LoadGameMenu.instance.btnSound.GetComponent<AudioSource>().Play();
        }
    }
    #endregion LayoutUpdates
    /// <summary>
    /// The tour is saved before switching screens, so the chosen format is kept.
    /// </summary>
    public void GOTOMatchSelectionScreen()
    {
        WTCManager.instance.saveWtcTour(true);
        WTCScreensHandler.instance.GoToMatchSelectionScreen();
    }
    #endregion Basic_Fucntions


}
