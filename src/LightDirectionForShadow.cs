/*
 * Keeps one persistent light object and caches its transform and forward vector in static fields.
 */
using UnityEngine;

public class LightDirectionForShadow : MonoBehaviour {
	public static LightDirectionForShadow instance;
	public static Transform myTransform;
	public static Vector3 forward;
	void Awake () {
		if (instance != null) {
			if (instance != this) {
				Destroy (this);
				DestroyImmediate (this.gameObject);
			}
		} else {
			DontDestroyOnLoad (this.gameObject);
			DontDestroyOnLoad (this);
			instance = this;
			myTransform = this.transform;
			// Copied once in Awake, so later rotation doesn't update this value.
			forward = myTransform.forward;
		}
	}
}
