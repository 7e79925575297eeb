/*
 * Same rank and prize text holder, with its own static instance set in each Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeeklyMonthyPrizePoolItemUpdateed : MonoBehaviour
{
    public static WeeklyMonthyPrizePoolItemUpdateed instance;
    public Text rankText;
    public Text prizeText;
    private void Awake()
    {
        instance = this;
    }
}
