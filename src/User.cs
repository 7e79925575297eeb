/*
 * A per-user record of runs, balls, boundaries, milestone innings and wickets, built either field
 * by field or zeroed for a given id.
 */
using System;

[Serializable]
public class User
{
    public string user_id;
    public int runs_scored;
    public int balls_delivered;
    public int no_of_4s;
    public int no_of_6s;
    public int no_of_50s;
    public int no_of_100s;
    public int no_of_wkts;

    public User() { }
    public User(string user_id, int runs_scored, int balls_delivered, int no_of_4s, int no_of_6s, int no_of_50s, int no_of_100s, int no_of_wkts)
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
    /// Sets every count to 0 and keeps only the id, giving a fresh record to add to before any play
    /// has been counted.
    /// </summary>
    public static User getNewZeroedInstance(string user_id)
    {
        return new User(user_id, 0, 0, 0, 0, 0, 0, 0);
    }
}
