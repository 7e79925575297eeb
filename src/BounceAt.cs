using UnityEngine;

/// <summary>
/// The bounce marker on the pitch: its position is where the next ball pitches. For the AI's balls
/// the pointer closes in on the spot as the run-up goes on.
/// </summary>
public class BounceAt : MonoBehaviour
{
	public static BounceAt bt;

	public GameObject pointer;

	/// <summary>
	/// The pointer's size at the start of the run-up, as a multiple of its size at release.
	/// </summary>
	public float startScale = 3f;

	public bool isAnimating;

	void Awake()
	{
		bt = this;
	}

	public void showPointer()
	{
		pointer.SetActive(true);
	}

	public void hidePointer()
	{
		pointer.SetActive(false);
	}

	public void startAnimating()
	{
		isAnimating = true;
		updateAnimation(0f);
	}

	public void stopAnimating()
	{
		isAnimating = false;
		pointer.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Sizes the pointer for the part of the run-up done (0 to 1).
	/// </summary>
	public void updateAnimation(float normalizedTime)
	{
		if (isAnimating)
		{
			pointer.transform.localScale = Vector3.one * Mathf.Lerp(startScale, 1f, Mathf.Clamp01(normalizedTime));
		}
	}
}
