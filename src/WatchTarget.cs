/*
 * Each frame aims the camera at the ball and narrows the field of view as the ball moves away.
 */
using UnityEngine;

public class WatchTarget : MonoBehaviour {
		Camera cam;
    public void Awake() {
        cam = GetComponent<Camera>();
    }
	// Update is called once per frame
	public void Update () {
			transform.LookAt (BallInformationHolder.ballInfo.myTransform);

			// Distance is clamped to 30–80 and mapped to t = (80 − d) / 50; d=30 gives 20°, d=55
			// gives 12.5° and d=80 gives 5°.
			cam.fieldOfView = Mathf.Lerp (5, 20, (50 - (Mathf.Clamp (Vector3.Distance(BallInformationHolder.ballInfo.myTransform.position, transform.position), 30, 80) - 30)) / 50);
	}
}
