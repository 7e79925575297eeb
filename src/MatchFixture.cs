using System;
using System.Collections.Generic;

/// <summary>
/// The matches of one group or knockout round, built from its teams in ranked order.
/// </summary>
[Serializable]
public class MatchFixture
{
    public List<MatchData> matcheData = new List<MatchData>();

    public MatchFixture()
    {
    }

    /// <summary>
    /// Round robin: every pair of the group meets pairMatchCount times, the home side changing on
    /// each meeting. Rounds are ordered so that no team plays twice before all have played once.
    /// </summary>
    public MatchFixture(List<GroupTeam> teams, int grpNo, int pairMatchCount)
    {
        List<GroupTeam> rotation = new List<GroupTeam>(teams);
        // An odd group gets an empty slot, and the team drawn against it rests that round.
        if (rotation.Count % 2 == 1)
            rotation.Add(null);
        int n = rotation.Count;
        for (int leg = 0; leg < Math.Max(1, pairMatchCount); leg++)
        {
            List<GroupTeam> r = new List<GroupTeam>(rotation);
            for (int round = 0; round < n - 1; round++)
            {
                for (int i = 0; i < n / 2; i++)
                {
                    GroupTeam a = r[i];
                    GroupTeam b = r[n - 1 - i];
                    if (a == null || b == null)
                        continue;
                    matcheData.Add(leg % 2 == 0 ? new MatchData(a, b) : new MatchData(b, a));
                }
                // The first team stays, the others turn one place.
                GroupTeam last = r[n - 1];
                r.RemoveAt(n - 1);
                r.Insert(1, last);
            }
        }
    }

    /// <summary>
    /// Quarter finals between two groups, each ranked best first: A1 v B4, A2 v B3, A3 v B2, A4 v B1.
    /// </summary>
    public MatchFixture(List<GroupTeam> groupA, List<GroupTeam> groupB)
    {
        int n = Math.Min(groupA.Count, groupB.Count);
        for (int i = 0; i < n; i++)
            matcheData.Add(new MatchData(groupA[i], groupB[n - 1 - i]));
    }

    /// <summary>
    /// Semi finals: the first against the last, the second against the one before the last.
    /// </summary>
    public MatchFixture(List<GroupTeam> group)
    {
        for (int i = 0; i < group.Count / 2; i++)
            matcheData.Add(new MatchData(group[i], group[group.Count - 1 - i]));
    }

    /// <summary>
    /// The final between the first two teams.
    /// </summary>
    public MatchFixture(List<GroupTeam> group, bool isFinal)
    {
        matcheData.Add(new MatchData(group[0], group[1]));
    }

    /// <summary>
    /// Play-offs of a league: qualifier 1 is the first two of the table, the eliminator the third
    /// and fourth, qualifier 2 the two teams it is given (loser of qualifier 1, winner of the
    /// eliminator).
    /// </summary>
    public MatchFixture(List<GroupTeam> group, bool isQualifier1, bool isEliminator, bool isQualifier2)
    {
        if (isEliminator && group.Count >= 4)
            matcheData.Add(new MatchData(group[2], group[3]));
        else
            matcheData.Add(new MatchData(group[0], group[1]));
    }
}
