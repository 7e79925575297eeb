/*
 * Holds player stats in two shapes: MPlayerStatsData, whose properties are the JSON target, and
 * MPlayerStatsDataConfig, whose public fields Unity can serialize and show in the Inspector.
 * getMPTournamentRoomDataConfig deserializes the embedded JSON text and reads the entries from the
 * static RootMPlayerStatsData.history list. It then copies each entry into a config object and
 * stores the array on the singleton. Start runs this conversion, and the static method relies on
 * instance having been set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

[System.Serializable]
public class MPlayerStatsData
{
    public int games_won { get; set; }
    public int tournaments_won { get; set; }
    public int winning_streak { get; set; }
    public int total_winnings { get; set; }
    public int no_of_4s { get; set; }
    public int no_of_6s { get; set; }
    public int no_of_50s { get; set; }
    public int no_of_100s { get; set; }
    public int no_of_wkts { get; set; }
    public int total_games_played { get; set; }
    public int total_tournaments_played { get; set; }
    public string[] recent_form { get; set; }
    public int temp_winning_streak { get; set; }
}

[System.Serializable]
public class MPlayerStatsDataConfig
{
    public int games_won;
    public int tournaments_won;
    public int winning_streak;
    public int total_winnings;
    public int no_of_4s;
    public int no_of_6s;
    public int no_of_50s;
    public int no_of_100s;
    public int no_of_wkts;
    public int total_games_played;
    public int total_tournaments_played;
    public string[] recent_form;
    public int temp_winning_streak;

    /// <summary>
    /// Takes every field except total_tournaments_played as an argument, so callers set that one
    /// separately after construction.
    /// </summary>
    public MPlayerStatsDataConfig(int games_won, int tournaments_won,
     int winning_streak, int total_winnings,
      int no_of_4s, int no_of_6s, int no_of_50s, int no_of_100s,
      int no_of_wkts, int total_games_played,
       string[] recent_form, int temp_winning_streak)
    {
        this.games_won = games_won;
        this.tournaments_won = tournaments_won;
        this.winning_streak = winning_streak;
        this.total_winnings = total_winnings;
        this.no_of_4s = no_of_4s;
        this.no_of_6s = no_of_6s;
        this.no_of_50s = no_of_50s;
        this.no_of_100s = no_of_100s;
        this.no_of_wkts = no_of_wkts;
        this.total_games_played = total_games_played;
        this.total_tournaments_played = total_tournaments_played;
        this.recent_form = recent_form;
        this.temp_winning_streak = temp_winning_streak;
    }
}


[System.Serializable]
public class RootMPlayerStatsData
{
    /// <summary>
    /// Static, so this list is shared by the type rather than belonging to the object that
    /// Deserialize returns.
    /// </summary>
    public static List<MPlayerStatsData> history { get; set; }
}

public class MPlayerStatsConfig : MonoBehaviour
{
    public static MPlayerStatsConfig instance;

    public MPlayerStatsDataConfig[] mPlayerStatsDataConfig;

    /// <summary>
    /// Embedded JSON with one history entry. getMPTournamentRoomDataConfig always parses this text
    /// rather than a string passed in by a caller.
    /// </summary>
    public static string dataInString = "{\r\n" +
  "\"history\" :   [\r\n" +
  "  {\"games_won\" : 1,\r\n" +
            "    \"tournamnets_won\" : 0,\r\n" +
            "    \"winning_streak\" : 0,\r\n" +
            "    \"total_winnings\" : 0,\r\n" +
            "    \"no_of_4s\" : 0,\r\n" +
            "    \"no_of_6s\" : 0,\r\n" +
            "    \"no_of_50s\" : 0,\r\n" +
            "    \"no_of_100s\" : 0,\r\n" +
            "    \"no_of_wkts\" : 0,\r\n" +
            "    \"total_games_played\" :1 ,\r\n" +
            "    \"total_tournaments_played\" : 0,\r\n" +
            "    \"recent_form\" : [\"W\",\"L\"],\r\n" +
            "    \"temp_winning_streak\" : 0\r\n" +
            "}\r\n" +
  "]\r\n" +
  "}";

    public static RootMPlayerStatsData obj_mpRoomData = new RootMPlayerStatsData();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        getMPTournamentRoomDataConfig();
    }

    public static void deserialiseMPRoomDataFormString(string dataString)
    {
        // Replaces obj_mpRoomData with a new object on every call.
        obj_mpRoomData = JsonReader.Deserialize<RootMPlayerStatsData>(dataString);
    }

    public static MPlayerStatsDataConfig[] getMPTournamentRoomDataConfig()
    {
        deserialiseMPRoomDataFormString(dataInString);

        // The result holds one config per entry in history, in the same order.
        MPlayerStatsDataConfig[] data = new MPlayerStatsDataConfig[RootMPlayerStatsData.history.Count];
        for (int i = 0; i < RootMPlayerStatsData.history.Count; i++)
        {
            MPlayerStatsData temp = RootMPlayerStatsData.history[i];
            data[i] = new MPlayerStatsDataConfig(temp.games_won, temp.tournaments_won, temp.winning_streak,
                temp.total_winnings, temp.no_of_4s, temp.no_of_6s, temp.no_of_50s, temp.no_of_100s,
                temp.no_of_wkts, temp.total_games_played, temp.recent_form,
                temp.temp_winning_streak);
            // Set after construction because the constructor has no parameter for this value.
            data[i].total_tournaments_played = temp.total_tournaments_played;
        }
        // instance must already be set by Awake. Calling this static method before any
        // MPlayerStatsConfig has woken throws on the null instance.
        instance.mPlayerStatsDataConfig = data;

        return data;
    }
}
