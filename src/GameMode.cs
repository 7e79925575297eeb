/*
 * Describes the match types the game offers, five of them prebuilt as shared static instances. One
 * constructor stores the caller's tables and then derives the rest: the first difficulty, one
 * bowling sequence per over count, the first pitch type and the day time. Anything that indexes
 * allowedOvers uses the same index into maxOversPerBowler and every power table. The static
 * instances are mutable, so a change to one is seen by every later reader.
 */
using System;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// How a match is played: batting a chase only, a full limited-overs match, or a Test. NORMAL and
/// REPLAY are kept for the callers that compare with them.
/// </summary>
public enum Mode
{
    CHASETARGET,
    FULLGAME,
    TEST,
    NORMAL,
    REPLAY
}

/// <summary>
/// A kind of match and its rules: the overs it offers, bowler limits, difficulties, modes and the
/// rewarded-video powers for each over count (every per-over table runs parallel to allowedOvers).
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class GameMode
{
    public string name;
    public Mode mode;
    /// <summary>
    /// defaultModeIndex points into allowedModes, but mode is passed separately and is not derived
    /// from it; in quick, index 1 gives FULLGAME, which matches its mode.
    /// </summary>
    public Mode[] allowedModes;
    public int defaultModeIndex;

    public int[] allowedOvers;
    /// <summary>
    /// Picks the default over count; quick's 1 selects 5 overs, a limit of 1 over per bowler and 5
    /// wickets.
    /// </summary>
    public int defaultOverIndex;
    public int[] maxOversPerBowler;

    public string difficulty;
    public Difficulty difficultyD;
    public Difficulty[] allowedDifficulties;

    public BowlingSequence bowlingSequence;
    public BowlingSequence[] bowlingSequenceArray;

    public string pitchTypeD;
    public PitchType defaultPitchType;
    public string matchTimeD;
    public MatchTime defaultMatchTime;

    public int[] availableWickets;
    public int[] noOfWicketExtensions;
    public int[] noOfWicketSaves;
    public int[] noOfForcedNoBall;
    public int[] noOfPerfectOvers;
    public int[] drsReviewCount;
    public bool enableRVreviews;

    /// <summary>
    /// Quick at its 20-over entry (index 3) allows 4 overs per bowler and offers 10 wickets, 2
    /// wicket extensions, 1 wicket save, 2 forced no-balls, 2 perfect overs and 2 reviews.
    /// </summary>
    public static GameMode quick = new GameMode("Quick", Mode.FULLGAME, new Mode[] { Mode.CHASETARGET, Mode.FULLGAME }, 1,
        new int[] { 2, 5, 10, 20, 50 }, 1, new int[] { 1, 1, 2, 4, 10 },
        new int[] { 3, 5, 10, 10, 10 }, new int[] { 1, 1, 1, 2, 2 }, new int[] { 0, 1, 1, 1, 2 },
        new int[] { 1, 1, 1, 2, 2 }, new int[] { 0, 1, 1, 2, 2 }, new int[] { 0, 1, 1, 2, 2 }, true);

    public static GameMode oneDayCT = new GameMode("OneDayCT", Mode.FULLGAME, new Mode[] { Mode.FULLGAME }, 0,
        new int[] { 50 }, 0, new int[] { 10 },
        new int[] { 10 }, new int[] { 2 }, new int[] { 2 }, new int[] { 2 }, new int[] { 2 }, new int[] { 2 }, true);

    public static GameMode t20CT = new GameMode("T2oCT", Mode.FULLGAME, new Mode[] { Mode.FULLGAME }, 0,
        new int[] { 20 }, 0, new int[] { 4 },
        new int[] { 10 }, new int[] { 2 }, new int[] { 1 }, new int[] { 2 }, new int[] { 2 }, new int[] { 2 }, true);

    public static GameMode testMatchCT = new GameMode("TestMatchCT", Mode.TEST, new Mode[] { Mode.TEST }, 0,
        new int[] { 90 }, 0, new int[] { 90 },
        new int[] { 10 }, new int[] { 2 }, new int[] { 2 }, new int[] { 3 }, new int[] { 3 }, new int[] { 3 }, true);

    /// <summary>
    /// Multiplayer and the cash mode below set every power count to zero and turn rewarded-video
    /// reviews off.
    /// </summary>
    public static GameMode multiplayer = new GameMode("Multiplayer", Mode.CHASETARGET, new Mode[] { Mode.CHASETARGET }, 0,
        new int[] { 2, 5 }, 0, new int[] { 1, 1 },
        new int[] { 10, 10 }, new int[] { 0, 0 }, new int[] { 0, 0 }, new int[] { 0, 0 }, new int[] { 0, 0 }, new int[] { 0, 0 }, false);

    public static GameMode ecl = new GameMode("cashWinMode", Mode.FULLGAME, new Mode[] { Mode.FULLGAME }, 0,
        new int[] { 2, 5, 10 }, 0, new int[] { 1, 1, 2 },
        new int[] { 3, 5, 10 }, new int[] { 0, 0, 0 }, new int[] { 0, 0, 0 }, new int[] { 0, 0, 0 }, new int[] { 0, 0, 0 }, new int[] { 0, 0, 0 }, false);

    /// <summary>
    /// Leaves every array null and the difficulty, bowling, pitch and time defaults unset; an
    /// instance made this way holds only what is assigned to it afterwards.
    /// </summary>
    public GameMode()
    {
    }

    public GameMode(string name, Mode mode, Mode[] allowedModes, int defaultModeIndex,
        int[] allowedOvers, int defaultOverIndex, int[] maxOversPerBowler,
        int[] availableWickets, int[] noOfWicketExtensions, int[] noOfWicketSaves,
        int[] noOfForcedNoBall, int[] noOfPerfectOvers, int[] drsReviewCount, bool enableRVreviews)
    {
        this.name = name;
        this.mode = mode;
        this.allowedModes = allowedModes;
        this.defaultModeIndex = defaultModeIndex;
        this.allowedOvers = allowedOvers;
        this.defaultOverIndex = defaultOverIndex;
        this.maxOversPerBowler = maxOversPerBowler;
        this.availableWickets = availableWickets;
        this.noOfWicketExtensions = noOfWicketExtensions;
        this.noOfWicketSaves = noOfWicketSaves;
        this.noOfForcedNoBall = noOfForcedNoBall;
        this.noOfPerfectOvers = noOfPerfectOvers;
        this.drsReviewCount = drsReviewCount;
        this.enableRVreviews = enableRVreviews;

        // Difficulty.getModes must return at least one entry, since index 0 becomes the default
        // difficulty, kept both as its text and as the object.
        allowedDifficulties = Difficulty.getModes();
        difficulty = allowedDifficulties[0].text;
        difficultyD = allowedDifficulties[0];

        // One bowling session over the whole innings for each over count, the bowler changing each over.
        bowlingSequenceArray = new BowlingSequence[allowedOvers.Length];
        for (int i = 0; i < allowedOvers.Length; i++)
        {
            // For 20 overs the session runs from over 0 to over 19.
            bowlingSequenceArray[i] = new BowlingSequence(new BowlingSession[] { new BowlingSession(0, allowedOvers[i] - 1, 1) });
        }
        // defaultOverIndex must lie within allowedOvers, or this lookup throws.
        bowlingSequence = bowlingSequenceArray[defaultOverIndex];

        // The string fields hold the names of the default pitch and match time next to the objects
        // themselves; the defaults are the first pitch listed and DAY.
        pitchTypeD = PitchType.allPitches[0].name;
        defaultPitchType = PitchType.allPitches[0];
        matchTimeD = MatchTime.DAY.name;
        defaultMatchTime = MatchTime.DAY;
    }
}
