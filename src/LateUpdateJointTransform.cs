/*
 * After animation runs, each flag either pushes the stored pose onto the transform or copies the
 * transform's current pose back, so stored values stay current while the flag is off.
 */
using UnityEngine;

public class LateUpdateJointTransform : MonoBehaviour {

	public Vector3 position;
	public Quaternion rotation;
	public bool updatePosition;
	public bool updateRotation;

	public Vector3 eularRotation {
		get {
			return rotation.eulerAngles;
		}
		set {
			rotation = Quaternion.Euler( value );
		}
	}

	private void LateUpdate() {
		if (updatePosition == true) {
			transform.position = position;
		} else {
			position = transform.position;
		}

		if (updateRotation == true) {
			transform.rotation = rotation;
		} else {
			rotation = transform.rotation;
		}
	}
}
