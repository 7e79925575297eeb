using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the batting scorecard: name, how out, runs, balls, fours, sixes and strike rate.
/// </summary>
public class BattingScoreCardItem : MonoBehaviour
{
    public RectTransform rectTransform;
    public Text playerName, status, runs, balls, fours, sixes, sr;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// From the player's figures in the innings being played.
    /// </summary>
    public void setData(Player p)
    {
        setData(p.info.name, p.currentData);
    }

    /// <summary>
    /// From the player's record for that innings; a missing record shows the name only.
    /// </summary>
    public void setData(Player p, int inningIndex)
    {
        setData(p.info.name, p.getData(inningIndex));
    }

    void setData(string name, PlayerInningData d)
    {
        playerName.text = name;
        if (d == null || string.IsNullOrEmpty(d.battingStatus))
        {
            status.text = "";
            runs.text = "";
            balls.text = "";
            fours.text = "";
            sixes.text = "";
            sr.text = "";
            return;
        }
        status.text = d.battingStatus;
        runs.text = d.runsScored.ToString();
        balls.text = d.ballsFaced.ToString();
        fours.text = d.foursHit.ToString();
        sixes.text = d.sixesHit.ToString();
        sr.text = d.ballsFaced > 0 ? (d.runsScored * 100f / d.ballsFaced).ToString("F2") : "";
    }
}
