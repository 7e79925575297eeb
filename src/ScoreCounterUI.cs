/*
 * Displays the player's score beside the best score for the selected cash-league contest. Show
 * loads the contest's campaign sprite and opens both score panels; Refresh then picks between a
 * default look and a new-best look, and when synced records the contest ID in PlayerPrefs under a
 * first-score or high-score key.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScoreCounterUI : MonoBehaviour {

	[SerializeField] TextMeshProUGUI Txt_score;
	[SerializeField] TextMeshProUGUI Txt_bestScore;
	[SerializeField] TextMeshProUGUI Lbl_score;
	[SerializeField] TextMeshProUGUI Lbl_bestScore;
	[SerializeField] Image Pnl_score;
	[SerializeField] Image Pnl_bestScore;
	[SerializeField] Image Img_campain;
	
	internal void Show() {
		Img_campain.sprite = CashLeagueContestHandler.instance.CampaignSprites(CashLeagueContestHandler.instance.currentSelectedContest.campaignID);
		Img_campain.gameObject.SetActive(true);
		Pnl_score.gameObject.SetActive(true);
		Pnl_bestScore.gameObject.SetActive(true);
	}

	public void Refresh(int score, int bestScore,bool bestedHigh,bool isSynced) {
		// Unsynced results always take this branch; with bestScore 0 or no sync, the best panel is
		// hidden and the score panel gets the rounded sprite.
		if (!bestedHigh|| !isSynced) {
			if (bestScore == 0 || !isSynced) {
				if(isSynced)
					PlayerPrefs.SetInt(SharePoint.FIRST_SCORE.ToString(), CashLeagueContestHandler.instance.currentSelectedContest.contestID);
				Pnl_score.sprite = ECLScoreCounter.instance.roundedEdge;
				Pnl_bestScore.gameObject.SetActive(false);
			}
			Txt_score.text = score.ToString();
			Txt_bestScore.text = bestScore.ToString();
			Lbl_bestScore.color = MyMath.GetColorFromString("F7FDA6");
			Txt_bestScore.color = MyMath.GetColorFromString("FDF506");
			Txt_score.color = MyMath.GetColorFromString("FFFFFF");
			Lbl_score.color = MyMath.GetColorFromString("FFFFFF");
		} else {
			// A synced new best: both texts show the new score and the colors switch to the
			// new-best set.
			Pnl_score.sprite = null;
			Txt_score.text = score.ToString();
			Txt_bestScore.text = score.ToString();
			if (isSynced) {
				PlayerPrefs.SetInt(SharePoint.HIGHSCORE.ToString(), CashLeagueContestHandler.instance.currentSelectedContest.contestID);
				Pnl_bestScore.gameObject.SetActive(true);
				Lbl_bestScore.color = MyMath.GetColorFromString("88FFFB");
				Txt_bestScore.color = MyMath.GetColorFromString("88FFFB");
				Txt_score.color = MyMath.GetColorFromString("FDF506");
				Lbl_score.color = MyMath.GetColorFromString("F7FDA6");
			}
		}
	}
}
