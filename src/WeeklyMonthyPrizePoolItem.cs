/*
 * Holds rank and prize text fields for a prize row; Awake sets the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeeklyMonthyPrizePoolItem : MonoBehaviour
{
    public static WeeklyMonthyPrizePoolItem instance;
    public Text rankText;
    public Text prizeText;
    private void Awake()
    {
        instance = this;
    }
}
