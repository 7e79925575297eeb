/*
 * Fills one innings' bowling scorecard in the same layout as the batting card. Awake clones the
 * first row into a list. show fills the rows from the team's ordered bowler stats and blanks any
 * spare rows. The fall-of-wicket, extras and total lines are built exactly as on the batting card.
 */
using UnityEngine;
using UnityEngine.UI;

public class BowlingScoreCardInningData : MonoBehaviour
{
    public BowlingScoreCardItem[] playerSCItem;
    public Text fowText;
    public Text extrasText;
    public Text runsOverText;

    void Awake()
    {
        // Slots 1 to 10 are cloned from row 0, each placed 25 units lower, so the array needs at
        // least 11 entries.
        for (int i = 1; i < 11; i++)
        {
            playerSCItem[i] = Instantiate(playerSCItem[0].transform).GetComponent<BowlingScoreCardItem>();
            playerSCItem[i].transform.SetParent(playerSCItem[0].transform.parent, false);
            playerSCItem[i].rectTransform = playerSCItem[i].GetComponent<RectTransform>();
            playerSCItem[i].rectTransform.anchoredPosition = playerSCItem[i - 1].rectTransform.anchoredPosition - new Vector2(0, 25);
        }
    }

    public void show(Innings inning, Team t)
    {
        // bowler stats
        if (inning == Match.mmd.currentInnings)
        {
            // bowler items
            Player[] bowlers = t.getOrderedBowlerStats();
            int k = 0;
            // Rows beyond the number of bowlers are filled with eight empty strings, so stale text
            // from an earlier call does not remain.
            foreach (BowlingScoreCardItem item in playerSCItem)
            {

                if (k < bowlers.Length)
                    item.setData(bowlers[k]);
                else
                    item.setData("", "", "", "", "", "", "", "");
                k++;
            }
        }
        else
        {
            // bowler items
            Player[] bowlers = t.getOrderedBowlerStats();
            int k = 0;
            foreach (BowlingScoreCardItem item in playerSCItem)
            {

                if (k < bowlers.Length)
                    item.setData(bowlers[k], inning.inningIndex);
                else
                    item.setData("", "", "", "", "", "", "", "");
                k++;
            }
        }

        // fow 
        string fows = "";
        for (int i = 0; i < inning.overManager.fowDeliveries.Count; i++)
        {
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
        // For example, 2 overs plus 3 countable balls gives 15 deliveries; 24 runs then gives 24 /
        // 2.5 = 9.60. Zero deliveries leaves the run rate blank, which avoids a division by zero.
        int totalDeliveries = om.totalOvers() * 6 + om.currentOver.getCountableDeliveries();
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

    // Start is called before the first frame update
    void Start()
    {
        
    }
}
