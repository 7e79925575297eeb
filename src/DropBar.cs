/*
 * Fills three UI text fields from a player info string and a last-ball speed string.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropBar : MonoBehaviour
{
    public Animator animator;

    public Text playerInfo;
    public Text lastBallText;
    public Text lastBallTextBg;
    

    public void setText(string playerInfo, string lastBallSpeed)
    {
        animator = GetComponent<Animator>();

        this.playerInfo.text = playerInfo;
        lastBallText.text = lastBallSpeed;
        // The background copy gets two exclamation marks added, so "120" becomes "120!!".
        lastBallTextBg.text = lastBallSpeed + "!!";

    }
}
