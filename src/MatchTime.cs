/*
 * Represents day or night play through two shared instances, with lookups from a name string and
 * to an index that follows the order of allPitches.
 */
using System;
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

[Serializable]
[RuntimeSerializable(null, true, false)]
public class MatchTime {

	static public MatchTime DAY = new MatchTime("DAY", "Day");
    static public MatchTime NIGHT = new MatchTime("NIGHT", "Night");

    static public MatchTime[] allPitches = { MatchTime.DAY, MatchTime.NIGHT };

    public string name;
    public string camelCase;

    public  MatchTime(string name, string camelCase) {
        this.name = name;
        this.camelCase = camelCase;
    }

    public MatchTime(){
    }

    public bool isNightMode() {
        // Compares names rather than references, so a deserialized copy of NIGHT still counts as
        // night.
        return name == NIGHT.name;
    }

    public static MatchTime getMatchtime(string _time) {
        // Case-insensitive, so "night" gives NIGHT; any other string falls back to DAY.
        switch (_time.ToUpper()) {
            case "DAY":
                return DAY;
            case "NIGHT":
                return NIGHT;
            default:
                return DAY;
        }
    }

    public static int getMatchtimeIndex(MatchTime _time) {
        switch (_time.name.ToUpper()) {
            case "DAY":
                return 0;
            case "NIGHT":
                return 1;
            default:
                return 0;
        }
    }
}
