/*
 * Fills a titled card of twelve text cells, filled row by row. For the chase it shows the target,
 * overs, wickets left and required rate. Otherwise it shows the innings' three top scorers and the
 * total.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A small four-row, three-column card on the target screen: an innings' three best batsmen and its
/// total, or for the chase the target, overs, wickets and required rate.
/// </summary>
public class Table4x3TargetSummary : MonoBehaviour
{
    public Text title;
    /// <summary>
    /// Twelve cells, row by row.
    /// </summary>
    public Text[] cells;

    public void update(Innings inning, bool isTarget)
    {
        Match m = Match.mmd;
        string[] values = new string[12];
        if (isTarget)
        {
            title.text = inning.battingTeam.teamName;
            // Without powers, the wickets row shows 10.
            int wickets = m.powers != null ? m.powers.displayAvailableWickets() : 10;
            values[0] = "TARGET"; values[1] = m.target.ToString(); values[2] = "RUNS";
            values[3] = "OVERS"; values[4] = m.noOfOvers.ToString(); values[5] = "";
            values[6] = "WICKETS"; values[7] = wickets.ToString(); values[8] = "";
            // For example, a target of 180 in 20 overs gives "9.00". Zero overs shows "-" instead
            // of dividing.
            values[9] = "REQ. RATE"; values[10] = m.noOfOvers > 0 ? ((float)m.target / m.noOfOvers).ToString("F2") : "-"; values[11] = "RPO";
        }
        else
        {
            title.text = inning.battingTeam.teamName;
            Player[] top = new Player[3];
            foreach (Player p in inning.battingTeam.rosterPlayers)
            {
                PlayerInningData d = p.getData(inning.inningIndex);
                // Players with no batting status for this innings have not batted, so they are
                // left out.
                if (d == null || string.IsNullOrEmpty(d.battingStatus))
                {
                    continue;
                }
                // This is an insertion into a list kept in descending order of runs. With strict
                // greater-than, an earlier roster player keeps his place on a tie. For example,
                // runs of 30, 50 and 40 give [30], then [50,30], then [50,40,30].
                for (int k = 0; k < 3; k++)
                {
                    if (top[k] == null || d.runsScored > top[k].getData(inning.inningIndex).runsScored)
                    {
                        // Shifting the lower entries down drops the old third place.
                        for (int j = 2; j > k; j--)
                        {
                            top[j] = top[j - 1];
                        }
                        top[k] = p;
                        break;
                    }
                }
            }
            for (int k = 0; k < 3; k++)
            {
                // Rows stay empty when fewer than three players have batted.
                PlayerInningData d = top[k] != null ? top[k].getData(inning.inningIndex) : null;
                values[k * 3] = top[k] != null ? top[k].info.name : "";
                values[k * 3 + 1] = d != null ? d.runsScored.ToString() : "";
                values[k * 3 + 2] = d != null ? "(" + d.ballsFaced + ")" : "";
            }
            values[9] = "TOTAL";
            values[10] = inning.overManager.totalRuns + "/" + inning.wicketsFallen;
            values[11] = "(" + inning.overManager.oversStatusString() + ")";
        }
        // Only as many cells are written as both arrays hold.
        for (int i = 0; i < cells.Length && i < values.Length; i++)
        {
            cells[i].text = values[i];
        }
    }
}
