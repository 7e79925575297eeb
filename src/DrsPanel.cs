using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The review prompt: Yes and No for the side that may ask (hidden when it is not the user's
/// review), the reviews left, and the offer of an earned review when none are left and the match
/// allows it.
/// </summary>
public class DrsPanel : MonoBehaviour
{
	private static DrsPanel drsPanel;

	public GameObject panel;
	public Button yesButton;
	public Button noButton;
	public Text reviewsLeftText;
	public GameObject rewardedReviewButton;

	public static DrsPanel Instance()
	{
		if (!drsPanel)
			drsPanel = FindObjectOfType<DrsPanel>();
		return drsPanel;
	}

	void Awake()
	{
		drsPanel = this;
	}

	public void ShowDRSPanel(bool isUserReview, UnityAction yesEvent, UnityAction noEvent)
	{
		panel.SetActive(true);
		yesButton.onClick.RemoveAllListeners();
		noButton.onClick.RemoveAllListeners();
		yesButton.onClick.AddListener(yesEvent);
		noButton.onClick.AddListener(noEvent);
		int left = Umpire.ump.drs.reviewsLeftUser;
		yesButton.gameObject.SetActive(isUserReview && left > 0);
		noButton.gameObject.SetActive(isUserReview);
		rewardedReviewButton.SetActive(isUserReview && left == 0 && Match.mmd.powers.enableRVreviews);
		reviewsLeftText.text = "Reviews left: " + left;
	}

	public void HideDRSPanel()
	{
		yesButton.onClick.RemoveAllListeners();
		noButton.onClick.RemoveAllListeners();
		panel.SetActive(false);
	}
}
