using UnityEngine;

/// <summary>
/// Shows and hides a panel by fading its CanvasGroup's alpha, keeping the panel active.
/// </summary>
public class HideByAlpha : MonoBehaviour
{
	public CanvasGroup cg;

	float fadeTo;
	float fadeSpeed;
	bool fading;

	/// <summary>
	/// While a fade runs, where it is heading; otherwise whether the panel can be seen.
	/// </summary>
	public bool IsShown
	{
		get { return fading ? fadeTo > 0f : cg.alpha > 0f; }
	}

	public void show(float inTime)
	{
		fade(1f, inTime);
		cg.blocksRaycasts = true;
		cg.interactable = true;
	}

	public void hide(float inTime)
	{
		fade(0f, inTime);
		cg.blocksRaycasts = false;
		cg.interactable = false;
	}

	void fade(float to, float inTime)
	{
		fadeTo = to;
		if (inTime > 0f)
		{
			fadeSpeed = 1f / inTime;
			fading = true;
		}
		else
		{
			cg.alpha = to;
			fading = false;
		}
	}

	void Update()
	{
		if (fading)
		{
			// Unscaled, so a paused game still finishes the fade.
			cg.alpha = Mathf.MoveTowards(cg.alpha, fadeTo, fadeSpeed * Time.unscaledDeltaTime);
			fading = cg.alpha != fadeTo;
		}
	}
}
