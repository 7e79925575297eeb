/*
 * Defines AI difficulty presets, each holding a run-rate range for the AI, two groups of
 * percentage weights, same-direction power values and three boosts. The static EASY, MEDIUM and
 * HARD presets and the modes array are built at load and can be rebuilt by initialiseStatic, while
 * getModes returns fresh copies. Lookups go through getDifficulty, which matches on text and falls
 * back to EASY.
 */
using System;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

[Serializable]
[RuntimeSerializable(null, true, false)]
public class Difficulty {
    public int index;
    public string text;
    public float minAI_RR, maxAI_RR;
    /// <summary>
    /// Weights kept as percentages: in every preset York, Full, Good and Short sum to 100, as do
    /// Off1 through Leg1; for EASY, 0+70+30+0 and 5+45+30+10+10.
    /// </summary>
    public float AI_chance_York, AI_chance_Full, AI_chance_Good, AI_chance_Short,
            AI_chance_Off1, AI_chance_Off2, AI_chance_Mid1, AI_chance_Mid2, AI_chance_Leg1;

    /// <summary>
    /// Arguments follow the constructor order, so EASY gets a run rate of 6 to 8, maxSameDirPow 1,
    /// minSameDirPow 1 and delta 0, and leaves all three boosts at 1.
    /// </summary>
    public static Difficulty EASY = new Difficulty(0, "EASY", 6f, 8f, 0f, 70f, 30f, 0f, 5f, 45f, 30f, 10f, 10f, 1, 1, 0);
    public static Difficulty MEDIUM = new Difficulty(1, "MEDIUM", 10f, 12f, 5f, 45f, 45f, 5f, 20f, 30f, 30f, 15f, 5f, 1, 0.9f, 0.05f);
    public static Difficulty HARD = new Difficulty(2, "HARD", 12f, 14f, 5f, 45f, 45f, 5f, 20f, 30f, 30f, 15f, 5f, 1, 0.8f, 0.05f);

    public float TIMINGBOOST = 1;
    public float POWER_BOOST = 1;
    public float TARGET_BOOST = 1;

    public float maxSameDirPow =1;
    public float minSameDirPow =0.8f;
    public float deltaSameDirPow = 0.05f;

    /// <summary>
    /// Must stay below the three presets: static initializers run in text order, so moving it up
    /// would fill the array with nulls.
    /// </summary>
    public static Difficulty[] modes = { EASY, MEDIUM, HARD };

    public Difficulty() {
    }
    
    /// <summary>
    /// Replaces the static presets and modes with new objects; references taken earlier still point
    /// at the old instances.
    /// </summary>
    public static void initialiseStatic() {
        Debug.Log("Difficulty.initialiseStatic()");
        EASY = new Difficulty(0, "EASY", 6f, 8f, 0f, 70f, 30f, 0f, 5f, 45f, 30f, 10f, 10f, 1, 1, 0);
        MEDIUM = new Difficulty(1, "MEDIUM", 10f, 12f, 5f, 45f, 45f, 5f, 20f, 30f, 30f, 15f, 5f, 1, 0.9f, 0.05f);
        HARD = new Difficulty(2, "HARD", 12f, 14f, 5f, 45f, 45f, 5f, 20f, 30f, 30f, 15f, 5f, 1, 0.8f, 0.05f);
        modes = new Difficulty[3] {
            EASY,
            MEDIUM,
            HARD 
        };
    }

    public static Difficulty[] getModes() {

        // These locals shadow the static fields, so each call returns new objects and editing them
        // leaves the statics untouched.
        Difficulty EASY = new Difficulty(0, "EASY", 6f, 8f, 0f, 70f, 30f, 0f, 5f, 45f, 30f, 10f, 10f, 1,1.0f, 0.0f);
        Difficulty MEDIUM = new Difficulty(1, "MEDIUM", 10f, 12f, 5f, 45f, 45f, 5f, 20f, 30f, 30f, 15f, 5f, 1, 0.9f, 0.05f);
        Difficulty HARD = new Difficulty(2, "HARD", 12f, 14f, 5f, 45f, 45f, 5f, 20f, 30f, 30f, 15f, 5f, 1, 0.8f, 0.05f);
        Difficulty[] modes = { EASY, MEDIUM, HARD };

        return modes;
    }

    public static void initialiseParams() {
    }

    public Difficulty(int index, string text,
        float minAI_RR, float maxAI_RR,
        float AI_chance_York, float AI_chance_Full, float AI_chance_Good,
        float AI_chance_Short, float AI_chance_Off1, float AI_chance_Off2,
        float AI_chance_Mid1, float AI_chance_Mid2, float AI_chance_Leg1,    
        float maxSameDirPow, float minSameDirPow, float deltaSameDirPow,
        float POWER_BOOST = 1, float TIMINGBOOST = 1, float TARGET_BOOST = 1) {
        this.index = index;
        this.text = text;
        this.minAI_RR = minAI_RR;
        this.maxAI_RR = maxAI_RR;
        this.TIMINGBOOST = TIMINGBOOST;
        this.POWER_BOOST = POWER_BOOST;
        this.TARGET_BOOST = TARGET_BOOST;

        this.maxSameDirPow = maxSameDirPow;
        this.minSameDirPow = minSameDirPow;
        this.deltaSameDirPow = deltaSameDirPow;
        
        this.AI_chance_York = AI_chance_York;
        this.AI_chance_Full = AI_chance_Full;
        this.AI_chance_Good = AI_chance_Good;
        this.AI_chance_Short = AI_chance_Short;
        this.AI_chance_Off1 = AI_chance_Off1;
        this.AI_chance_Off2 = AI_chance_Off2;
        this.AI_chance_Mid1 = AI_chance_Mid1;
        this.AI_chance_Mid2 = AI_chance_Mid2;
        this.AI_chance_Leg1 = AI_chance_Leg1;
    }
    
    public static Difficulty getDifficulty(string difficultyText, Difficulty[] modes) {
        for (int i = 0; i < modes.Length; i++) {
            // Exact, case-sensitive match on text; "medium" would miss and fall through to the
            // static EASY.
            if (modes[i].text == difficultyText) {
                return modes[i];
            }
        }
        Debug.LogError("getDifficulty() no such difficulty found named = " + difficultyText + " Falling to default behaviour of returning EASY");
        return EASY;
    }

    public static int getDifficultyIndexFromName(string difficultyName, Difficulty[] modes) {
        // An unknown name yields EASY's index, 0.
        return getDifficulty(difficultyName, modes).index;
    }

    public static float getAIRunRate(string difficultyText, GameMode g) {
        return getDifficulty(difficultyText,g.allowedDifficulties).getAIRunRate();
    }

    public float getAIRunRate() {
        // Float overload of Unity's Random.Range, so the result can equal either bound; for HARD
        // it lies between 12 and 14.
        return UnityEngine.Random.Range(minAI_RR, maxAI_RR);
    }
}
