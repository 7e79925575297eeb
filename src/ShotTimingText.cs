/*
 * Shows a timing label with a background, then fades and hides them. show enables both, sets the
 * text and its color and raises the background alpha. floatingText waits half a second, fades both
 * over 75 frames, then lowers the stored alpha again and hides them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShotTimingText : MonoBehaviour
{
	private Vector3 tempPositionAtStart;

	private Color tempColorAtStart = default(Color);

	private Color tempColorBGAtStart = default(Color);

	public Image bgImage;

	public Text shotText;

	public static ShotTimingText instance;

	public Color32 EarlyRed = new Color32(225, 40, 0, byte.MaxValue);

	public Color32 EarlyOrange = new Color32(byte.MaxValue, 160, 0, byte.MaxValue);

	public Color32 PerfectGreen = new Color32(125, byte.MaxValue, 0, byte.MaxValue);

	public Color32 LateOrange = new Color32(byte.MaxValue, 160, 0, byte.MaxValue);

	public Color32 LateRed = new Color32(225, 40, 0, byte.MaxValue);

	private void Awake()
	{
		instance = this;
		tempColorAtStart = shotText.color;
		tempColorBGAtStart = bgImage.color;
		// Color channels run 0 to 1, so subtracting 255 leaves a negative alpha that draws as
		// fully transparent; show adds 255 back to the background.
		tempColorBGAtStart.a -= 255f;
		bgImage.color = tempColorBGAtStart;
		tempColorAtStart.a -= 255f;
		shotText.color = tempColorAtStart;
		shotText.enabled = false;
		bgImage.enabled = false;
	}

	public void show(string shotTiming, Color textColor)
	{
		shotText.enabled = true;
		bgImage.enabled = true;
		shotText.text = shotTiming;
		shotText.color = textColor;
		// Adds back the 255 removed in Awake or at the end of the last fade, making the background
		// visible again.
		tempColorBGAtStart.a += 255f;
		bgImage.color = tempColorBGAtStart;
		StartCoroutine(floatingText());
	}

	private System.Collections.IEnumerator floatingText()
	{
		yield return new WaitForSeconds(0.5f);
		// 75 frames at 0.013 each lower alpha by 0.975 in total, so an alpha of 1 ends near 0.025
		// before the reset below.
		for (int i = 0, j = 200; i < 75; j--, i++)
		{
			yield return null;
			Color color = shotText.color;
			color.a -= 0.013f;
			shotText.color = color;
			Color color2 = bgImage.color;
			color2.a -= 0.013f;
			bgImage.color = color2;
		}
		// Drops the stored alphas by 255 and hides both elements, leaving them ready for the next
		// show.
		tempColorBGAtStart.a -= 255f;
		bgImage.color = tempColorBGAtStart;
		tempColorAtStart.a -= 255f;
		shotText.color = tempColorAtStart;
		shotText.enabled = false;
		bgImage.enabled = false;
	}
}
