/*
 * Holds one user's counters (runs, balls delivered, fours, sixes, fifties, hundreds, wickets) as
 * public serializable fields, with an empty constructor for deserializers and a factory for a
 * fresh record.
 */
using System;
[Serializable]
public class Ai
{
    public string user_id;
    public int runs_scored;
    public int balls_delivered;
    public int no_of_4s;
    public int no_of_6s;
    public int no_of_50s;
    public int no_of_100s;
    public int no_of_wkts;
    public Ai() { }
    public Ai(string user_id, int runs_scored, int balls_delivered, int no_of_4s, int no_of_6s, int no_of_50s, int no_of_100s, int no_of_wkts)
    {
        this.user_id = user_id;
        this.runs_scored = runs_scored;
        this.balls_delivered = balls_delivered;
        this.no_of_4s = no_of_4s;
        this.no_of_6s = no_of_6s;
        this.no_of_50s = no_of_50s;
        this.no_of_100s = no_of_100s;
        this.no_of_wkts = no_of_wkts;
    }
    /// <summary>
    /// Returns a record for user_id with all seven counters set to 0.
    /// </summary>
    public static Ai getNewZeroedInstance(string user_id)
    {
        return new Ai(user_id, 0, 0, 0, 0, 0, 0, 0);
    }
};
