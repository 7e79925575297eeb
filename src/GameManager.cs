using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match scene's manager. Before the match it runs the stadium and toss cut scenes; once the
/// toss is decided it starts the match and drives it every frame through Match.UpdateMatch until
/// the match summary ends it.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager gm;

    public const string preMatch = "PreMatch0";
    public const string matchRunning = "MatchRunning1";
    public const string matchOver = "MatchOver2";

    public string currentState = preMatch;

    /// <summary>
    /// When the match began; the cash league reports the time played from it.
    /// </summary>
    public DateTime matchTime;

    // Warm-up latches: the first call of each coroutine only sets its flag (see their callers).
    public bool runOnlyOnce_GoToPositionCoroutine;
    public bool runOnlyOnce_lookAtTargetRoutine;
    public bool runOnlyOnce_reachEarlyNormalPick;
    public bool runOnlyOnce_swipeDelayedEnable;

    CutScene lastCutScene;

    void Awake()
    {
        gm = this;
        currentState = preMatch;
    }

    void Start()
    {
        Time.timeScale = CustomBuildSettings.timeScale_Normal;
        matchTime = DateTime.Now;

        assignTeamPlayers(Match.mmd.yourTeam, PlayerGOholder.pp.yourPlayers);
        assignTeamPlayers(Match.mmd.opponentTeam, PlayerGOholder.pp.oppPlayers);
        if (PvPManager.instance.isUserPlayingPvPMode)
        {
            // PvP players play with the figures of their cards.
            PVPFixture fixture = FindObjectOfType<PVPFixture>();
            if (fixture != null)
            {
                fixture.ModifyPvpPlayerInfo();
            }
        }

        // Parts of the scene read the current innings every frame, so one exists from the start.
        Match.mmd.firstload();

        // A resumed match has had its toss already; its saved state is laid back into Match.mmd first. With no save, a new match starts.
        if (SaveMode.instance.isUserPlayingSaveMode && !SaveMode.instance.loadSavedMatch())
            SaveMode.instance.isUserPlayingSaveMode = false;
        if (SaveMode.instance.isUserPlayingSaveMode)
        {
            startMatch();
        }
        else
        {
            CutSceneManager.csm.addCutScene(StadiumCutScene.instance);
            CutSceneManager.csm.addCutScene(TossCutScene.instance);
        }
    }

    void Update()
    {
        if (currentState == preMatch)
        {
            CutSceneManager.csm.CutSceneManagerUpdate();
            // The toss cut scene ends when bat or bowl is chosen; the match starts after it.
            if (TossCutScene.instance.hasShownCutScene && !CutSceneManager.csm.containsInQueue(TossCutScene.instance))
            {
                startMatch();
            }
        }
        else if (currentState == matchRunning)
        {
            Match.mmd.UpdateMatch();
        }
        reportCutScenes();
    }

    /// <summary>
    /// Gives the side's player records to the scene's player objects, in order, and makes them the
    /// side's roster for the match.
    /// </summary>
    void assignTeamPlayers(Team team, Player[] players)
    {
        int n = Mathf.Min(team.rosterPlayerInfos.Length, players.Length);
        Player[] roster = new Player[n];
        for (int i = 0; i < n; i++)
        {
            roster[i] = players[i];
            roster[i].info = team.rosterPlayerInfos[i];
            roster[i].isCaptain = i == team.captainIndex;
        }
        team.rosterPlayers = roster;
        team.captain = n > team.captainIndex ? roster[team.captainIndex] : null;
    }

    void startMatch()
    {
        MyDebug._log("GameManager: match starts, " + (Match.mmd.userBatsFirst ? "user bats first" : "user bowls first"));
        currentState = matchRunning;
        matchTime = DateTime.Now;
        Match.mmd.startMatch();
    }

    /// <summary>
    /// Prints each cut scene as it starts and ends.
    /// </summary>
    void reportCutScenes()
    {
        CutScene active = CutSceneManager.csm.activeCutScene;
        if (active == lastCutScene)
        {
            return;
        }
        if (lastCutScene != null && lastCutScene != EmptyCutScene.instance)
        {
            MyDebug._log("CutScene ended: " + lastCutScene.GetType().Name);
        }
        if (active != null && active != EmptyCutScene.instance)
        {
            MyDebug._log("CutScene started: " + active.GetType().Name);
        }
        lastCutScene = active;
    }

    /// <summary>
    /// Shows (alpha 255) or hides (alpha 0) a control; the raycast flag decides whether it takes taps.
    /// </summary>
    public void set_Transparency_Raycasttarget(Image image, int alpha, bool raycastTarget)
    {
        set_Transparency_Raycasttarget(image, alpha);
        image.raycastTarget = raycastTarget;
    }

    public void set_Transparency_Raycasttarget(Image image, int alpha)
    {
        Color c = image.color;
        c.a = alpha / 255f;
        image.color = c;
    }
}
