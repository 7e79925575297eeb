/*
 * Fills one bowling scorecard row with a bowler's name and figures, from strings, a Player's
 * totals or one innings.
 */
using UnityEngine;
using UnityEngine.UI;

public class BowlingScoreCardItem : MonoBehaviour
{
    public RectTransform rectTransform;
    public Text playerName, overs, maidens, runs, wickets, nb, wd, er;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Every Text reference must be assigned, since each string is written straight in.
    /// </summary>
    public void setData(string playerName, string overs, string maidens, string runs, string wickets, string nb, string wd, string er)
    {
        this.playerName.text = playerName;
        this.overs.text = overs;
        this.maidens.text = maidens;
        this.runs.text = runs;
        this.wickets.text = wickets;
        this.nb.text = nb;
        this.wd.text = wd;
        this.er.text = er;
    }
    public void setData(Player p)
    {
        // No overs bowled shows only the name, every figure blank.
        if (p.oversBowled <= 0)
        {
            setData(p.info.name,"","","", "", "", "", "");
            return;
        }
        overs.text = p.oversBowled.ToString();
        // Economy is runs per six valid balls to two decimals: 30 runs off 24 balls gives 7.50; no
        // valid balls leaves it blank.
        setData(p.info.name, p.oversBowled.ToString(), p._maidenOversBowled.ToString(), p.runsGiven.ToString(), p.wicketsTaken.ToString(), p._noBallsBowled.ToString(), p._wideBallsBowled.ToString(), p.totalValidBallsBowled > 0 ? (p.runsGiven * 6f / p.totalValidBallsBowled).ToString("F2") : "");
    }
    public void setData(Player p, int inningIndex)
    {
        PlayerInningData pid = p.getData(inningIndex);
        if (pid == null)
        {
            setData(p.info.name, "", "", "", "", "", "", "");
            return;
        }
        if (pid.oversBowled <= 0)
        {
            setData(p.info.name, "", "", "", "", "", "", "");
            return;
        }
        overs.text = pid.oversBowled.ToString();
        // Overs, runs, wickets and economy come from this innings; maidens, no-balls and wides use
        // the player's overall totals.
        setData(p.info.name, pid.oversBowled.ToString(), p._maidenOversBowled.ToString(), pid.runsGiven.ToString(), pid.wicketsTaken.ToString(), p._noBallsBowled.ToString(), p._wideBallsBowled.ToString(), pid.totalValidBallsBowled > 0 ? (pid.runsGiven *6f / pid.totalValidBallsBowled).ToString("F2") : "");
    }
}
