/*
 * Publishes itself through a static field on Awake, so the last instance to wake wins.
 */
using UnityEngine;

public class HookBouncePosition : MonoBehaviour {

	public static HookBouncePosition instance;

	void Awake() {
		instance = this;
	}
}
