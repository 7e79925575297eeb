/*
 * Fills one innings' batting scorecard. Awake clones the first row into a vertical list of rows.
 * show then writes one roster player into each row, followed by the fall-of-wicket line, the
 * extras total and the total with run rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattingScoreCardInningData : MonoBehaviour
{
    public BattingScoreCardItem[] playerSCItem;
    public Text fowText;
    public Text extrasText;
    public Text runsOverText;

    void Awake()
    {
        // Slots 1 to 10 are cloned from row 0, so the array must have at least 11 entries. Each
        // clone is placed 25 units below the previous row.
        for (int i = 1; i < 11; i++)
        {
            playerSCItem[i] = Instantiate(playerSCItem[0].transform).GetComponent<BattingScoreCardItem>();
            playerSCItem[i].transform.SetParent(playerSCItem[0].transform.parent, false);
            playerSCItem[i].rectTransform = playerSCItem[i].GetComponent<RectTransform>();
            playerSCItem[i].rectTransform.anchoredPosition = playerSCItem[i - 1].rectTransform.anchoredPosition - new Vector2(0, 25);
        }
    }

    public void show(Innings inning,Team t)
    {
        // show batter stats
        int k = 0;
        // The current innings passes the player alone. A finished innings also passes its
        // inningIndex. Each row takes the roster player at its own index, so the roster needs at
        // least as many players as there are rows.
        if (inning == Match.mmd.currentInnings)
        {
            // batter items
            foreach (BattingScoreCardItem item in playerSCItem)
            {
                item.setData(t.rosterPlayers[k]);
                k++;
            }
        }
        else
        {
            // batter items
            foreach (BattingScoreCardItem item in playerSCItem)
            {
                item.setData(t.rosterPlayers[k], inning.inningIndex);
                k++;
            }
        }

        // fow 
        string fows = "";
        for (int i = 0; i < inning.overManager.fowDeliveries.Count; i++)
        {
            // Each wicket adds "score/wicket number". For example, wickets at 12 and 40 give "12/1
            // 40/2  ".
            fows += inning.overManager.fowDeliveries[i].scoreTillThisDelivery + "/" + (i + 1) + "  ";
        }
        fowText.text = "FOW:  " + fows;

        // extras
        int extras = 0;
        foreach (Over o in inning.overManager.overs)
        {
            extras += o.getExtras();
        }
        extrasText.text = "EXTRAS:   " + extras;

        // runs, overs
        OverManagement om = inning.overManager;
        string crr = "";
        // For example, totalOvers() of 3 with 4 countable balls gives 22 deliveries; 30 runs then
        // gives 30 / (22 / 6) = 8.18.
        int totalDeliveries = om.totalOvers() * 6 + om.currentOver.getCountableDeliveries();
        // With no deliveries, the run rate is left blank, which avoids a division by zero.
        if (totalDeliveries == 0)
        {
            crr = "";
        }
        else
        {
            crr = "CRR: " + ((om.totalRuns / ((float)totalDeliveries / 6.0f))).ToString("F2");
        }
        runsOverText.text = "TOTAL: " + inning.overManager.totalRuns + "/" + inning.wicketsFallen + " (" + om.oversStatusString() + ") " + crr;

    }
}
