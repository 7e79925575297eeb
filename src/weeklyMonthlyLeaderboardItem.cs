/*
 * Holds shield image plus rank, name and score texts for one leaderboard row; Awake stores the
 * latest instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class weeklyMonthlyLeaderboardItem : MonoBehaviour
{
    public static weeklyMonthlyLeaderboardItem instance;
    public Image shieldImage;
    public Text rankText;
    public Text nametext;
    public Text scoreText;

    private void Awake()
    {
        instance = this;
    }
}
