/*
 * Holds the serializable records of a player. PlayerInfo keeps identity, hands, role, strengths,
 * skills, form and accuracy, with a PlayerAbility and a PlayerCareerStats. PlayerAbility carries a
 * PlayerPitching that holds line and length percentages. Each class's getCopy chains to the
 * getCopy of the records it owns, so copying a PlayerInfo also gives it new ability, pitching and
 * stats objects. The PlayerInfo constructor derives two values from its arguments: the shirt badge
 * and the leg-spin flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

/// <summary>
/// One player's record as AllPlayerData builds it from the bundled data: identity, hands, role,
/// skills, ability, career stats and the model look.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class PlayerInfo
{
    public string keyName;
    public string name;
    public string fullName;
    public string modelDefinationPrefabName;
    public int age;
    public int dobDay, dobMonth, dobYear;
    public bool isRightHanded;
    public bool isRightHandedBowler;
    public PlayerAbility ability;
    public PlayerCareerStats careerStats;
    public bool isinmultiplayer;
    public string role;
    public string country;
    /// <summary>
    /// The label printed on the shirt; it starts as the player's country.
    /// </summary>
    public string teamBadge;
    public string battingStrength, bowlingStrength, fieldingStrength;
    public string battingWeakness, bowlingWeakness, fieldingWeakness;
    public int battingSkill, bowlingSkill, fieldingSkill;
    public int battingForm, bowlingForm, fieldingForm;
    public float sr;
    public float battingAccuracy;
    public float bowlingAccuracy;
    public string bowlingStyle;
    /// <summary>
    /// This attribute leaves the look dictionary out of the runtime serializer, while every other
    /// field of the record goes through it.
    /// </summary>
    [NonRuntimeSerializedField]
    public Dictionary<string, ModelLookConfig> modelConfig;

    public PlayerInfo(string keyName, string name, string fullName, string modelDefinationPrefabName, int age, int dobDay, int dobMonth, int dobYear,
        bool isRightHanded, bool isRightHandedBowler, PlayerAbility ability, PlayerCareerStats careerStats, bool isinmultiplayer, string role, string country,
        string battingStrength, string bowlingStrength, string fieldingStrength, string battingWeakness, string bowlingWeakness, string fieldingWeakness,
        int battingSkill, int bowlingSkill, int fieldingSkill, int battingForm, int bowlingForm, int fieldingForm, float sr, float battingAccuracy, float bowlingAccuracy,
        string bowlingStyle, Dictionary<string, ModelLookConfig> modelConfig)
    {
        this.keyName = keyName;
        this.name = name;
        this.fullName = fullName;
        this.modelDefinationPrefabName = modelDefinationPrefabName;
        this.age = age;
        this.dobDay = dobDay;
        this.dobMonth = dobMonth;
        this.dobYear = dobYear;
        this.isRightHanded = isRightHanded;
        this.isRightHandedBowler = isRightHandedBowler;
        this.ability = ability;
        this.careerStats = careerStats;
        this.isinmultiplayer = isinmultiplayer;
        this.role = role;
        this.country = country;
        this.teamBadge = country;
        this.battingStrength = battingStrength;
        this.bowlingStrength = bowlingStrength;
        this.fieldingStrength = fieldingStrength;
        this.battingWeakness = battingWeakness;
        this.bowlingWeakness = bowlingWeakness;
        this.fieldingWeakness = fieldingWeakness;
        this.battingSkill = battingSkill;
        this.bowlingSkill = bowlingSkill;
        this.fieldingSkill = fieldingSkill;
        this.battingForm = battingForm;
        this.bowlingForm = bowlingForm;
        this.fieldingForm = fieldingForm;
        this.sr = sr;
        this.battingAccuracy = battingAccuracy;
        this.bowlingAccuracy = bowlingAccuracy;
        this.bowlingStyle = bowlingStyle;
        this.modelConfig = modelConfig;
        // A leg spinner is told apart from an off spinner only by the bowling style text.
        if (ability != null)
        {
            // This writes into the PlayerAbility passed in, so the caller's object changes too.
            // For example, isSpinBowler true with the style "Right-arm LEG break" lowers to text
            // containing "leg" and gives true. A fast bowler gets false whatever his style text
            // says, and a null style also gives false without throwing.
            ability.islegSpinBowler = ability.isSpinBowler && bowlingStyle != null && bowlingStyle.ToLower().Contains("leg");
        }
    }

    /// <summary>
    /// A copy whose ability, pitching and career stats are new objects, so changes to the copy
    /// leave this record alone. The look dictionary is shared.
    /// </summary>
    public PlayerInfo getCopy()
    {
        // MemberwiseClone copies every field as it stands. Strings can be shared because they
        // never change, but the two nested records would still be shared, so they are replaced on
        // the next lines.
        PlayerInfo copy = (PlayerInfo)MemberwiseClone();
        copy.ability = ability == null ? null : ability.getCopy();
        copy.careerStats = careerStats == null ? null : careerStats.getCopy();
        return copy;
    }

    public override string ToString()
    {
        // The output looks like "key (Name, Country, Role)", and a null field prints as empty
        // text.
        return keyName + " (" + name + ", " + country + ", " + role + ")";
    }
}

/// <summary>
/// Abilities on the 0..5 scale, the bowling pace and turn ranges, the line and length habits, and
/// the shot power range.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class PlayerAbility
{
    public int running;
    public int batting;
    public int bowling;
    public int wicketKeeping;
    public int fielding;
    public bool isSpinBowler;
    public bool isFastBowler;
    public bool isSFastBowler;
    public bool islegSpinBowler;
    public float minTurn, maxTurn;
    public float minBowlingspeed, maxBowlingSpeed;
    public PlayerPitching playerPitching;
    public float minPower, maxPower;
    public float deltaPower;

    /// <summary>
    /// The constructor takes no leg-spin argument, so islegSpinBowler stays false until the
    /// PlayerInfo constructor sets it.
    /// </summary>
    public PlayerAbility(int running, int batting, int bowling, int wicketKeeping, int fielding, bool isSpinBowler, bool isFastBowler, bool isSFastBowler,
        float minTurn, float maxTurn, float minBowlingspeed, float maxBowlingSpeed, PlayerPitching playerPitching, float minPower, float maxPower, float deltaPower)
    {
        this.running = running;
        this.batting = batting;
        this.bowling = bowling;
        this.wicketKeeping = wicketKeeping;
        this.fielding = fielding;
        this.isSpinBowler = isSpinBowler;
        this.isFastBowler = isFastBowler;
        this.isSFastBowler = isSFastBowler;
        this.minTurn = minTurn;
        this.maxTurn = maxTurn;
        this.minBowlingspeed = minBowlingspeed;
        this.maxBowlingSpeed = maxBowlingSpeed;
        this.playerPitching = playerPitching;
        this.minPower = minPower;
        this.maxPower = maxPower;
        this.deltaPower = deltaPower;
    }

    public PlayerAbility getCopy()
    {
        // The pitching record is copied as well, so a PlayerInfo copy shares no ability or
        // pitching object with the original.
        PlayerAbility copy = (PlayerAbility)MemberwiseClone();
        copy.playerPitching = playerPitching == null ? null : playerPitching.getCopy();
        return copy;
    }
}

/// <summary>
/// A bowler's habits, as the percentages BowlingAI gives its cases: five lines (off to leg) that
/// sum to 100 and four lengths that sum to 100.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class PlayerPitching
{
    public float off1PitchingChance, off2PitchingChance, mid1PitchingChance, mid2PitchingChance, leg1PitchingChance;
    public float yorkPitchingChance, shortPitchingChance, fullPitchingChance, goodPitchingChance;

    /// <summary>
    /// A new set of habits split at random: each line and each length gets a random share of 100.
    /// </summary>
    public static PlayerPitching SetRandom
    {
        // Each read builds a new object with new random shares, so two reads never return the same
        // instance.
        get
        {
            PlayerPitching p = new PlayerPitching();
            float[] lines = randomSplit(5);
            p.off1PitchingChance = lines[0];
            p.off2PitchingChance = lines[1];
            p.mid1PitchingChance = lines[2];
            p.mid2PitchingChance = lines[3];
            p.leg1PitchingChance = lines[4];
            float[] lengths = randomSplit(4);
            p.yorkPitchingChance = lengths[0];
            p.shortPitchingChance = lengths[1];
            p.fullPitchingChance = lengths[2];
            p.goodPitchingChance = lengths[3];
            return p;
        }
    }

    /// <summary>
    /// Each part draws a float from 1 to 10 and is then scaled by the total, so the parts add up to
    /// 100 apart from float rounding. For example, the draws 2, 4, 6, 4, 4 total 20 and become 10,
    /// 20, 30, 20, 20. Because no draw is below 1, no share can be zero. With five parts the
    /// smallest possible share is about 2.4 (1 against four 10s) and the largest about 71.4.
    /// </summary>
    static float[] randomSplit(int count)
    {
        float[] parts = new float[count];
        float total = 0;
        for (int i = 0; i < count; i++)
        {
            parts[i] = UnityEngine.Random.Range(1f, 10f);
            total += parts[i];
        }
        for (int i = 0; i < count; i++)
        {
            parts[i] = parts[i] / total * 100f;
        }
        return parts;
    }

    public PlayerPitching getCopy()
    {
        // Every field is a float, so a shallow clone is already a full, independent copy.
        return (PlayerPitching)MemberwiseClone();
    }
}

/// <summary>
/// Holds the career figures of a player. All its fields are value types, so getCopy's shallow clone
/// shares nothing with the original.
/// </summary>
[Serializable]
[RuntimeSerializable(null, true, false)]
public class PlayerCareerStats
{
    public int centuries;
    public int fifties;
    public float battingAverage;
    public int runsScored;
    public int fiveWicketHall;
    public float bowlingAverage;

    public PlayerCareerStats(int centuries, int fifties, float battingAverage, int runsScored, int fiveWicketHall, float bowlingAverage)
    {
        this.centuries = centuries;
        this.fifties = fifties;
        this.battingAverage = battingAverage;
        this.runsScored = runsScored;
        this.fiveWicketHall = fiveWicketHall;
        this.bowlingAverage = bowlingAverage;
    }

    public PlayerCareerStats getCopy()
    {
        return (PlayerCareerStats)MemberwiseClone();
    }
}
