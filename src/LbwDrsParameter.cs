using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The third umpire's leg-before read-out at the end of a review: where the ball pitched, whether
/// it would hit the wickets, the umpire's call and the decision, which is passed to the umpire.
/// </summary>
public class LbwDrsParameter : MonoBehaviour
{
	private static LbwDrsParameter lbwDrsParameter;

	public GameObject panel;
	public Text pitchingText;
	public Text wicketsText;
	public Text umpiresCallText;
	public Text decisionText;
	public Text impactText;

	public static LbwDrsParameter Instance()
	{
		if (!lbwDrsParameter)
			lbwDrsParameter = FindObjectOfType<LbwDrsParameter>();
		return lbwDrsParameter;
	}

	void Awake()
	{
		lbwDrsParameter = this;
	}

	/// <summary>
	/// Out when the ball pitched in line and would hit the wickets.
	/// </summary>
	public static bool isOut(bool wicketsHitting, bool pitchingInLine)
	{
		return wicketsHitting && pitchingInLine;
	}

	public void ShowDRSPanel(bool wicketsHitting, bool isOutByUmpire, bool pitchingInLine)
	{
		bool outDecision = isOut(wicketsHitting, pitchingInLine);
		panel.SetActive(true);
		pitchingText.text = pitchingInLine ? "IN LINE" : "OUTSIDE LINE";
		wicketsText.text = wicketsHitting ? "HITTING" : "MISSING";
		umpiresCallText.text = isOutByUmpire ? "OUT" : "NOT OUT";
		decisionText.text = outDecision ? "OUT" : "NOT OUT";
		Umpire.ump.applyReviewDecision(outDecision);
	}

	/// <summary>
	/// The edge read-out shown first: what the ball touched, the bat, the pad or nothing.
	/// </summary>
	public void ShowOtherParameter()
	{
		panel.SetActive(true);
		BallChar bc = BallInformationHolder.ballInfo.ballchar;
		impactText.text = bc.isStruckByBat ? "BAT" : (BallInformationHolder.ballInfo.isBallHitOnBatsmanBody ? "PAD" : "NO CONTACT");
	}

	public void HideDRSPanel()
	{
		panel.SetActive(false);
	}
}
