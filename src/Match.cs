/*
 * Holds one cricket match's state as a persistent singleton and moves it from setup through each
 * innings handover. It also builds the per-match rewarded-video allowances and the leaderboard
 * "runs needed" side notifications. Match.startMatch either fills allInnings with fresh Innings
 * objects or, in save mode, resumes the first incomplete one; UpdateMatch is then called
 * repeatedly to advance the current innings and switch to the next slot.
 * RewardedVideoPowers.initialiseValues reads allowances from parallel GameMode arrays by over
 * count. MatchProgressMessageGenerator parses score-band config, takes leaderboard scores, and
 * projects the current score to choose which notification to show.
 */
using UnityEngine;
using VoxelBusters.RuntimeSerialization;
using System;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Fields tagged NonRuntimeSerializedField (commentary and stadium prefabs, multiplayer data, the
/// PVP flag) are excluded from the VoxelBusters runtime serialization; everything else on this
/// component is included.
/// </summary>
[RuntimeSerializable(typeof(MonoBehaviour), true, false)]
[System.Serializable]
public class Match : MonoBehaviour
{

    /// <summary>
    /// Singleton set in Awake. Several methods reach through mmd rather than this, so they act on
    /// the same object only after Awake has assigned it.
    /// </summary>
    public static Match mmd;

    /// <summary>
    /// Set back to "preset" by resetBeforeStartingMatch at every fresh match start.
    /// </summary>
    public string selectedFieldingType = "preset";

    [NonRuntimeSerializedField]
    public GameObject englishPrefab;

    [NonRuntimeSerializedField]
    public GameObject hindiPrefab;

    [NonRuntimeSerializedField]
    public GameObject english, hindi, chinnaStd, edenStd, wanStd, chepStd, rajeevStd, lordStd, dubaiStd, ovalStd;

    [NonRuntimeSerializedField]
    public Texture chinnaDayTex1, chinnaDayTex2, chinnaNightTex1, chinnaNightTex2, edenDayTex, edenNightTex, wanDayTex, WanNightTex
    , chepaukDayTex1, chepaukDayTex2, chepaukNightTex1, chepaukNightTex2
    , rajeevDayTex1, rajeevDayTex2, rajeevNightTex1, rajeevNightTex2;

    public Texture[] lordDayTex;

    public Texture[] lordNightTex;

    public Texture[] dubaiTex;

    public Texture[] ovalTex;

    public int target;
    public int wicketsLost;
    public simulation.FakeData fakeData;
    public FieldArrangement manualFieldArrangement;

    public bool tossWon = true;
    public bool userBatsFirst = true;


    public Team yourTeam;
    public Team opponentTeam;
    public GameMode gameMode;

    public string difficulty;
    public int noOfOvers;
    public int overLimitPerBowler;
    public int followOnRuns;
    public string matchUniqueKey;

    public RewardedVideoPowers powers;

    //#####################  MultiPlayer Match
    [NonRuntimeSerializedField]
    public bool isMultiplayerMatch = false;

    [NonRuntimeSerializedField]
    public MpTournament mpTournament;

    [NonRuntimeSerializedField]
    public MpMatch mpMatch;



    [NonRuntimeSerializedField]
    public bool isPVPMatch = false;


    /// <summary>
    /// Five slots, but at most four innings are ever created. Slot 4 stays null, so UpdateMatch's
    /// index + 1 lookup after the fourth innings (index 3) reads null instead of running past the
    /// array.
    /// </summary>
    public Innings[] allInnings = new Innings[5];

    [System.Obsolete("use allInnings with length check, this can result in arrayIndex out of bound exception")]
    public Innings firstInnings
    {
        get { return this.allInnings[0]; }
        set
        {
            this.allInnings[0] = value;
        }
    }
    [System.Obsolete("use allInnings with length check, this can result in arrayIndex out of bound exception")]
    public Innings secondInnings
    {
        get { return this.allInnings[1]; }
        set
        {
            this.allInnings[1] = value;
        }
    }
    [System.Obsolete("use allInnings with length check, this can result in arrayIndex out of bound exception")]
    public Innings thirdInnings
    {
        get { return this.allInnings[2]; }
        set
        {
            this.allInnings[2] = value;
        }
    }
    [System.Obsolete("use allInnings with length check, this can result in arrayIndex out of bound exception")]
    public Innings fourthInnings
    {
        get { return this.allInnings[3]; }
        set
        {
            this.allInnings[3] = value;
        }
    }
    /// <summary>
    /// Points at one element of allInnings; its inningIndex is what UpdateMatch uses to find the
    /// next slot.
    /// </summary>
    public Innings currentInnings;

    public int currentFeildArrangement;
    public int countableBallsToSimulate = 1;
    public int oversToSimulate = 1;


    private bool startSecondInnings;
    public bool tillDayEnd = false;


    public bool testSimulate;

    [Header("Stadium Configuration")]
    public StadiumName _stadiumName;
    public PitchType stadiumPitchCondition;
    public MatchTime stadiumMatchCondition;

    public bool isNightMode;




    /// <summary>
    /// Creates only the first innings and makes it current. Unlike startMatch, it resets neither
    /// teams nor powers and does not start the innings.
    /// </summary>
    public void firstload()
    {
        this.firstInnings = new Innings(this.getFirstBattingTeam(), this.getSecondBattingTeam(), 0);
        this.currentInnings = firstInnings;
    }

    public void startMatch()
    {
        if (SaveMode.instance.isUserPlayingSaveMode == false)
        {
            // Powers are derived from gameMode and noOfOvers, so both must be set before a fresh
            // start.
            mmd.powers = RewardedVideoPowers.initialiseValues(this.gameMode, this.noOfOvers);
            this.resetBeforeStartingMatch();

            this.yourTeam.resetAllData();
            this.opponentTeam.resetAllData();

            // A new array drops any innings left over from the previous match before slots are
            // refilled.
            this.allInnings = new Innings[5];
            this.firstInnings = new Innings(this.getFirstBattingTeam(), this.getSecondBattingTeam(), 0);
            // Second innings swaps batting and bowling sides; the index passed always equals the
            // slot it is stored in.
            if (mmd.gameMode.mode == Mode.FULLGAME || mmd.gameMode.mode == Mode.TEST)
            {
                this.secondInnings = new Innings(this.getSecondBattingTeam(), this.getFirstBattingTeam(), 1);
            }

            // Test matches repeat the order: third innings as the first, fourth as the second.
            if (mmd.gameMode.mode == Mode.TEST)
            {
                this.thirdInnings = new Innings(this.getFirstBattingTeam(), this.getSecondBattingTeam(), 2);
                this.fourthInnings = new Innings(this.getSecondBattingTeam(), this.getFirstBattingTeam(), 3);

            }

            this.currentInnings = firstInnings;

            // Fresh innings start with false; the resume branch below passes true.
            this.firstInnings.startInnings(false);

        }
        else
        {
            MyDebug._savemodeLog("user is playing save mode with old data");

            // Resume restarts the first incomplete innings in slot order. If every innings the
            // mode uses is complete, none is restarted, but the steps after this branch still run.
            if (firstInnings.isComplete == false)
            {
                this.firstInnings.startInnings(true);

            }
            else
            {
                if ((mmd.gameMode.mode == Mode.FULLGAME || mmd.gameMode.mode == Mode.TEST) && secondInnings.isComplete == false)
                {
                    this.secondInnings.startInnings(true);
                }
                else if (mmd.gameMode.mode == Mode.TEST && thirdInnings.isComplete == false)
                {
                    this.thirdInnings.startInnings(true);

                }
                else if (mmd.gameMode.mode == Mode.TEST && fourthInnings.isComplete == false)
                {
                    this.fourthInnings.startInnings(true);

                }
            }
        }
        // Runs after both fresh start and resume.
        BowlingAI.bAI.ChangeCasesForDynamicSwitchCase();
        Innings.instance.ResetBatPositions();

        // Stores the multiplayer match and tournament ids in PlayerPrefs under fixed keys, only
        // for multiplayer matches.
        if (isMultiplayerMatch)
        {
            PlayerPrefs.SetString("MultiplayerMatchStarted.matchId", this.mpMatch.match_id);
            PlayerPrefs.SetString("MultiplayerMatchStarted.tournamentId", this.mpTournament.tournament_id);
        }

    }

    public void resetBeforeStartingMatch()
    {
        testSimulate = false;
        tillDayEnd = false;
        this.selectedFieldingType = "preset";
    }

    /// <summary>
    /// The first instance becomes mmd and survives scene loads. A later Match in a reloaded scene
    /// destroys its whole GameObject at once, so only one instance persists.
    /// </summary>
    void Awake()
    {
        if (mmd == null)
        {
            mmd = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (mmd != this)
            {
                DestroyImmediate(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Keeps at most one commentary instance alive, matching the saved language. When Hindi is
    /// chosen but no Hindi prefab is assigned, it falls back to English: it selects button 1 in the
    /// settings layout, saves English, and creates the English instance.
    /// </summary>
    public void CommentrySwictchable()
    {
        if (Prefences.p.IsEnglishActive())
        {
            if (mmd.hindiPrefab != null) Destroy(mmd.hindiPrefab);

            if (mmd.englishPrefab == null)
            {
                mmd.englishPrefab = Instantiate(mmd.english);
                DontDestroyOnLoad(mmd.englishPrefab);
            }
        }
        else
        {
            if (mmd.englishPrefab != null) Destroy(mmd.englishPrefab);
            if (mmd.hindiPrefab == null && hindi != null && hindi != null)
            {
                mmd.hindiPrefab = Instantiate(mmd.hindi);
                DontDestroyOnLoad(mmd.hindiPrefab);
            }

            if (mmd.hindiPrefab == null && hindi == null)
            {
                Settings.instance.commentryLayout.ButtonClick(1);
                Prefences.p.setCommentry(true);
                mmd.englishPrefab = Instantiate(mmd.english);
                DontDestroyOnLoad(mmd.englishPrefab);
            }
        }
    }


    /// <summary>
    /// Called repeatedly. While the current innings is incomplete it only delegates. Once complete,
    /// it advances only if the next slot exists, is not index 4, and the umpire does not report a
    /// match summary. In a mode with only slot 0 filled, slot 1 is null, so nothing happens here.
    /// </summary>
    public void UpdateMatch()
    {
        if (!this.currentInnings.isComplete)
        {
            this.currentInnings.UpdateInning();
        }
        else
        {
            if (this.allInnings[currentInnings.inningIndex + 1] != null && this.allInnings[currentInnings.inningIndex + 1].inningIndex != 4 && !Umpire.ump.checkIfMatchSummary(this.currentInnings))
            {
                if (currentInnings.declaredInnings)
                {
                    currentInnings.resetUIForDeclare();
                }
                MyDebug._savemodeLog("START SECOND INNINGS___________________________________________________");
                // The finished innings is passed in before currentInnings is reassigned. The
                // next-slot index is computed from currentInnings, so swapping these steps would
                // skip a slot.
                this.allInnings[currentInnings.inningIndex + 1].setUpInning(this.currentInnings);
                this.currentInnings = this.allInnings[currentInnings.inningIndex + 1];
                this.currentInnings.isStarted = true;
                this.currentInnings.startInnings(false);

                if (!SaveMode.instance.isUserPlayingSaveMode)
                {
                    // After the switch, inningIndex - 1 is the innings that just finished; its
                    // summary is skipped while resuming in save mode.
                    InningSummary.instance.showInningSummary(mmd.allInnings[currentInnings.inningIndex - 1], 4);
                }

                // Progress is serialised after each handover except in multiplayer and ecl modes.
                if (mmd.gameMode != GameMode.multiplayer && mmd.gameMode != GameMode.ecl)
                {
                    Umpire.ump.Serialise();
                }
            }

        }
    }



    /// <summary>
    /// Only userBatsFirst decides the order; tossWon is not read. getSecondBattingTeam returns the
    /// other side.
    /// </summary>
    public Team getFirstBattingTeam()
    {
        if (this.userBatsFirst == true)
        {
            return this.yourTeam;
        }
        else
        {
            return this.opponentTeam;
        }
    }

    public Team getSecondBattingTeam()
    {
        if (this.userBatsFirst == true)
        {
            return this.opponentTeam;
        }
        else
        {
            return this.yourTeam;
        }
    }



    /// <summary>
    /// Every Start forces userBatsFirst and tossWon to true. Commentary is created one second later
    /// through Invoke by method name, so renaming SetCommentery would stop that call without a
    /// compile error.
    /// </summary>
    void Start()
    {
        UnityEngine.Debug.Log(Prefences.p.IsEnglishActive() + "\t" + Prefences.p.IsHindiActive() + ".................................................................." + this.hindi);


        this.userBatsFirst = true;

        this.tossWon = true;
        Invoke("SetCommentery", 1);
    }

    /// <summary>
    /// Creates the English instance if English is active, otherwise the Hindi one when a Hindi
    /// prefab is assigned.
    /// </summary>
    void SetCommentery()
    {
        if (Prefences.p.IsEnglishActive())
        {
            englishPrefab = Instantiate(english);
            UnityEngine.Debug.Log(this.englishPrefab.gameObject + "..................................................................");
        }
        else
        {
            if (this.hindi != null)
            {
                UnityEngine.Debug.Log(Prefences.p.IsHindiActive() + ".................................................................." + hindi.name);
                this.hindiPrefab = Instantiate(hindi);
            }
        }
    }
    /// <summary>
    /// When a StadiumName already exists, the setter copies value's contents into it with setValues
    /// rather than replacing the reference, so any other holder of that object sees the change.
    /// </summary>
    public StadiumName stadiumName
    {
        get
        {
            return _stadiumName;
        }
        set
        {
            if (_stadiumName == null)
            {
                _stadiumName = new StadiumName();
            }
            else
            {
                _stadiumName.setValues(value);
            }
        }
    }
}

/// <summary>
/// Per-match counts of rewarded-video extras, built by initialiseValues and kept on Match.powers.
/// </summary>
[RuntimeSerializable]
[System.Serializable]
public class RewardedVideoPowers
{

    public int availableWickets;
    public int noOfWicketExtensions;
    public int noOfWicketSaves;
    public int noOfForcedNoballs;
    public int noOfPerfectOvers;

    public bool enableRVreviews;
    public int drsReviewCount;

    public int timesAwardedEarnWicket;
    public int timesAwardedSaveWicket;
    public bool hasSaveWicket;
    public bool toshowFreeHitPanel;
    public bool toshowPerfectOversPanel;

    /// <summary>
    /// Clamped for display only: 0 shows as 1, 12 shows as 10. The stored value is unchanged.
    /// </summary>
    public int displayAvailableWickets()
    {
        return Mathf.Clamp(availableWickets, 1, 10);
    }

    /// <summary>
    /// Finds the position of selectedOvers in mode.allowedOvers and reads that same position from
    /// each parallel allowance array. Each array needs an entry there. With allowedOvers {5, 10,
    /// 20} and 10 overs, index 1 is used.
    /// </summary>
    public static RewardedVideoPowers initialiseValues(GameMode mode, int selectedOvers)
    {
        RewardedVideoPowers powers = new RewardedVideoPowers();

        MyDebug._log(string.Format("RewardedVideoPowers::initialiseValues()::{0} : {1} ", mode.name, selectedOvers));

        int overIndex = 0;
        for (; overIndex < mode.allowedOvers.Length; overIndex++)
        {
            if (mode.allowedOvers[overIndex] == selectedOvers)
            {
                break;
            }
        }

        // When no entry matches, the loop leaves overIndex equal to the array length and the
        // fallback runs.
        if (overIndex < mode.allowedOvers.Length)
        {
            MyDebug._log("FOUND A MATCHING");
            powers.availableWickets = mode.availableWickets[overIndex];
            powers.noOfWicketExtensions = mode.noOfWicketExtensions[overIndex];
            powers.noOfWicketSaves = mode.noOfWicketSaves[overIndex];
            powers.noOfForcedNoballs = mode.noOfForcedNoBall[overIndex];
            powers.noOfPerfectOvers = mode.noOfPerfectOvers[overIndex];
            powers.drsReviewCount = mode.drsReviewCount[overIndex];
            powers.enableRVreviews = mode.enableRVreviews;
        }
        else
        {
            MyDebug._logError("SHOULD NOT REACH HERE ");

            powers.availableWickets = 10;
            // Fallback scales with match length: overs / 10, clamped to 0..2, then truncated. For
            // example, 5 overs gives 0.5 and then 0, 15 gives 1, and 50 gives 2.
            powers.noOfWicketExtensions = (int)Mathf.Clamp((float)selectedOvers / 10f, 0, 2);
            powers.noOfWicketSaves = 0;
            powers.noOfForcedNoballs = (int)Mathf.Clamp((float)selectedOvers / 10f, 0, 2);
            powers.noOfPerfectOvers = (int)Mathf.Clamp((float)selectedOvers / 10f, 0, 2);
            powers.drsReviewCount = 2;
            powers.enableRVreviews = mode.enableRVreviews;
        }


        if (TestingManager.isLoggingEnable)
        {
            MyDebug._log(string.Format("availableWickets:{0} noOfWicketExtensions:{1} noOfForcedNoballs:{2} noOfPerfectOvers{3} drsReviewCount{4} enableRVreviews{5}"
                , powers.availableWickets, powers.noOfWicketExtensions, powers.noOfForcedNoballs, powers.noOfPerfectOvers, powers.drsReviewCount, powers.enableRVreviews));
        }
        return powers;

    }



}


//##############################################CASH MODE##################################

public class MatchProgressMessageGenerator : MonoBehaviour
{

    /// <summary>
    /// Overwritten by every Awake, so the most recently woken instance wins.
    /// </summary>
    public static MatchProgressMessageGenerator mg;

    /// <summary>
    /// Indexed by leaderboard position: runs[i] is the score at rank i + 1, and rewards[i] is that
    /// rank's prize.
    /// </summary>
    public int[] rewards;
    public int[] runs;
    public int yourBest;

    public void Awake()
    {
        mg = this;
    }

    void Start()
    {
        MyDebug._cashModeLog("&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
        MyDebug._cashModeLog(JsonUtility.ToJson(this));
    }


    /// <summary>
    /// Parallel arrays built by initialiseFromConfig: inclusive rank bands and their message type.
    /// </summary>
    public int[] fromScore, toScore;
    public string[] messageKey;


    /// <summary>
    /// Each entry is "from-to-type"; for example, "1-3-rank" gives band 1..3 with key "K". Any
    /// other type gives "D". rewards is stored even when the config is empty. An entry with fewer
    /// than three tokens or non-numeric bounds throws.
    /// </summary>
    public void initialiseFromConfig(string[] messageConfig, int[] rewards)
    {
        this.rewards = rewards;

        if (messageConfig == null || rewards == null || messageConfig.Length == 0)
        {
            MyDebug._cashModeLogError("MatchProgressMessageGenerator::initialiseFromConfig() : NO messageConfig specified");
            return;
        }

        fromScore = new int[messageConfig.Length];
        toScore = new int[fromScore.Length];
        messageKey = new string[fromScore.Length];

        for (int i = 0; i < messageConfig.Length; i++)
        {
            string[] tokens = messageConfig[i].Split('-');
            fromScore[i] = int.Parse(tokens[0]);
            toScore[i] = int.Parse(tokens[1]);

            if (tokens[2].ToLower() == "rank")
            {
                messageKey[i] = "K";
            }
            else
            {
                messageKey[i] = "D";
            }
        }

    }


    /// <summary>
    /// index is a zero-based leaderboard position, turned into a one-based rank and matched against
    /// the inclusive bands. Index 2 is rank 3, which falls in band 1..3. Returns an empty string
    /// when no band matches.
    /// </summary>
    public string messageToShow(int index)
    {
        int runs = index + 1;

        for (int i = 0; i < fromScore.Length; i++)
        {
            if (runs >= fromScore[i] && runs <= toScore[i])
            {
                return messageKey[i];
            }
        }
        return "";
    }




    public void init(int[] runs, int yourBest)
    {
        this.runs = runs;
        this.yourBest = yourBest;
    }

    /// <summary>
    /// Without leaderboard data, it only shows "1 run for rank 1" when the score is 0. With no runs
    /// yet or under one over played, it shows runs needed to pass the top score.
    /// </summary>
    public void generateAndShow(int currentRuns, float currentOvers, float totalOvers)
    {
        if (runs == null || runs.Length == 0)
        {
            if (currentRuns == 0)
            {
                messageRank(1, 1);
            }
            return;
        }

        if (currentRuns <= 0 || currentOvers < 1)
        {
            messageRank(runs[0] + 1, 1);
            return;
        }

       

        if (runs == null || runs.Length == 0)
        {
            messageYourBest(yourBest - currentRuns + 1);
            return;
        }

        // Projects the current rate over the whole innings: 30 runs after 3 of 20 overs projects
        // 200.
        float currentRunsProjection = (float)currentRuns / (float)currentOvers * (float)totalOvers;

        // Finds the first position where the prize differs from the next position's and the
        // projection beats that score. It stops at the last rewards index that has a successor.
        // With runs {250, 180, 120}, rewards {500, 500, 100} and projection 200, i = 0 is skipped
        // (equal prizes), and i = 1 breaks because 500 ≠ 100 and 200 > 180.
        int i = 0;
        for (i = 0; i < runs.Length; i++)
        {
            if (i + 1 >= rewards.Length)
            { break; }

            if (rewards[i] != rewards[i + 1] && currentRunsProjection > runs[i] )
            {
                break;
            }
        }

        if (i < runs.Length && currentRunsProjection > runs[i]) 
        {

            // For a rank band, the runs still needed are that position's score minus current runs:
            // 180 - 30 = 150 for rank 2. If that target is already passed, the best-score message
            // is shown instead.
            if (messageToShow(i) == "K")
            {
                if ((int)runs[i] - currentRuns > 0)
                {
                    messageRank((int)runs[i] - currentRuns, i + 1);
                }
                else
                {
                    messageYourBest(yourBest - currentRuns + 1);
                }
            }
            else if (messageToShow(i) == "D")
            {
                if (i >= rewards.Length)
                {
                    MyDebug._cashModeLog(" index i out of rewards array");
                    messageYourBest(yourBest - currentRuns + 1);
                    return;
                }


                // For a reward band, nothing is shown once that score is already passed. If no
                // band matches, neither branch shows anything.
                if ((int)runs[i] - currentRuns > 0)
                {
                    messageReward((int)runs[i] - currentRuns, rewards[i]);
                }
            }
        }
        else
        {
            messageYourBest(yourBest - currentRuns + 1);
        }
    }



    public void messageRank(int runs, int rank)
    {
        SideNotification.sm.ComeAndShow(runs.ToString(), string.Format("FOR RANK #<size=18><color=yellow>{0}</color></size>", rank));
    }

    public void messageReward(int runs, int reward)
    {
        SideNotification.sm.ComeAndShow(runs.ToString(), string.Format("TO WIN <size=18><color=yellow>₹ {0}</color></size>", reward));
    }

    /// <summary>
    /// The argument is yourBest - currentRuns + 1. With best 50, a score of 50 shows "1" and
    /// returns true; a score of 51 gives 0, so it shows nothing and returns false.
    /// </summary>
    public bool messageYourBest(int runs)
    {
        if (runs < 1)
        {
            return false;
        }
        SideNotification.sm.ComeAndShow(runs.ToString(), string.Format("FOR <size=18><color=yellow>BEST SCORE</color></size>"));
        return true;
    }


    /// <summary>
    /// Copies at most length scores, truncating each long value to int. Null entries leave that
    /// position at 0.
    /// </summary>
    internal void setLBfromData(UnityEngine.SocialPlatforms.IScore[] scores, int length)
    {

        int resultLength = length < scores.Length ? length : scores.Length;

        this.runs = new int[resultLength];

        for (int i = 0; i < resultLength; i++)
        {
            if (scores[i] != null)
            {
               this.runs[i] = (int)scores[i].value;
            }
        }

        MyDebug._cashModeLogError(" runs : &&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");
        MyDebug._cashModeLogError(JsonUtility.ToJson(this));


    }

    /// <summary>
    /// Reports a rank-1 target only when there is no leaderboard data or the best score is below
    /// the top score; the target is top score + 1.
    /// </summary>
    public bool getMenuSceneRankMessage(out string runs, out string message1, out string message2)
    {
        runs = "";
        message1 = "";
        message2 = "";

        message1 = "RUNS NEEDED";


        if (this.runs == null || this.runs.Length == 0)
        {
            runs = "1";
            message2 = "FOR RANK <size=14><color=yellow>#1</color></size>";
            return true;
        }

        if (yourBest < this.runs[0])
        {
            runs = ((int)this.runs[0] + 1).ToString();
            message2 = "FOR RANK <size=14><color=yellow>#1</color></size>";
            return true;
        }

        return false;
    }

    /// <summary>
    /// Always true; the target is one run above the best score.
    /// </summary>
    public bool getMenuSceneBestScoreMessage(out string runs, out string message1, out string message2)
    {
        runs = (yourBest + 1).ToString();
        message1 = "RUNS NEEDED";
        message2 = "FOR <size=12><color=yellow>BEST SCORE</color></size>";
        return true;
    }

    public bool getMenuSceneRewardMessage(out string runs, out string message1, out string message2)
    {
        runs = "";
        message1 = "";
        message2 = "";

        message1 = "RUNS NEEDED";
        // False when no rewards are configured. Without leaderboard data, it shows 1 run for the
        // first reward.
        if (rewards == null || rewards.Length == 0)
        {
            return false;
        }

        if (this.runs == null || this.runs.Length == 0)
        {
            runs = "1";
            message2 = "TO WIN <size=13><color=yellow>₹ " + rewards[0] + "</color></size>";
            return true;
        }

        // Searches from the lowest-placed score upwards for the first slot that is still above the
        // best score and has a reward of 0 or less.
        for (int i = this.runs.Length - 1; i >= 0; i--)
        {
            // The position must also exist in rewards; the runs needed are that score + 1.
            if (i <= rewards.Length - 1 && rewards[i] <= 0 && this.runs[i] > yourBest)
            {
                runs = ((int)this.runs[i] + 1).ToString();
                message2 = "TO WIN <size=13><color=yellow>₹ " + rewards[i] + "</color></size>";
                return true;
            }
        }
        return false;
    }
}
