/*
 * Each frame, aims a head joint at the ball; enabling hands the joint's rotation to
 * LateUpdateJointTransform, and disabling hands it back.
 */
using UnityEngine;

public class HeadTowardsBall : MonoBehaviour {

	public LateUpdateJointTransform headJoint;

	public void Awake() {
		
	}

	public void OnEnable() {
		headJoint.updateRotation = true;
	}
	public void OnDisable() {
		headJoint.updateRotation = false;
	}

	public void Update() {
		headJoint.rotation = Quaternion.LookRotation( BallInformationHolder.ballInfo.transform.position - headJoint.transform.position) * Quaternion.Euler( 0f, 270f, 270f );
	}
}
