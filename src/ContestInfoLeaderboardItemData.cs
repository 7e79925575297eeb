/*
 * Fills one leaderboard row with rank, name and score, and shows a shield sprite for ranks 1 to 3.
 * The row turns red on pale yellow when the name equals the signed-in user's profile name, and
 * dark grey on light grey otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContestInfoLeaderboardItemData : MonoBehaviour
{
    [Header("References"), SerializeField]
    private Image shieldImage;

    [SerializeField]
    private Image Img_RankBG, Img_NameBG;

    [SerializeField]
    private Text rankText, nameText, scoreText;

    [Space, SerializeField]
    private Sprite[] Shields;

    public void Set(int rank, string name, int score)
    {
        // This is an exact, case-sensitive comparison of display names, and name must not be null
        // or Equals throws.
        if (name.Equals(CashLeagueContestHandler.instance.userProfile.Result.payload.googleplayProfileName)) // Highlight self
        {
            rankText.color = MyMath.GetColorFromString("b42f2f");
            nameText.color = MyMath.GetColorFromString("b42f2f");
            scoreText.color = MyMath.GetColorFromString("b42f2f");
            Img_NameBG.color = MyMath.GetColorFromString("FBE599");
            Img_RankBG.color = MyMath.GetColorFromString("FBE599");
        }
        else
        {
            rankText.color = MyMath.GetColorFromString("303030");
            nameText.color = MyMath.GetColorFromString("303030");
            scoreText.color = MyMath.GetColorFromString("303030");
            Img_NameBG.color = MyMath.GetColorFromString("F5F5F5");
            Img_RankBG.color = MyMath.GetColorFromString("F5F5F5");
        }
        Debug.Log("----" + rank + "----" + name + "----" + score + "==========>");
        // Rank 0 shows as a dash and also falls outside the shield range below.
        rankText.text = rank == 0 ? "-" : rank.ToString();
        nameText.text = name;
        scoreText.text = score.ToString();

        if (rank <= 3 && rank > 0)
        {
            shieldImage.enabled = true;
            // Ranks 1 to 3 index Shields 0 to 2, so the array needs at least three sprites; rank 2
            // uses Shields[1].
            shieldImage.sprite = Shields[rank - 1];
        }
        else
        {
            shieldImage.enabled = false;
        }
    }
}
