using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;

/// <summary>
/// Sits on a player's model beside its Animator and passes the animation's events to the Player
/// above it.
/// </summary>
public class AnimationEventReciever : MonoBehaviour
{
	public Player player;

	void Awake()
	{
		player = GetComponentInParent<Player>();
	}

	/// <summary>
	/// The throw animation has let the ball go: the player's flag is up for one frame.
	/// </summary>
	public IEnumerator completedThrow()
	{
		if (player != null)
			player.hasCompletedThrowEvent = true;
		yield return null;
		if (player != null)
			player.hasCompletedThrowEvent = false;
	}

	public IEnumerator<float> _completedThrow()
	{
		if (player != null)
			player.hasCompletedThrowEvent = true;
		yield return Timing.WaitForOneFrame;
		if (player != null)
			player.hasCompletedThrowEvent = false;
	}
}
