/*
 * When reportSpeed is set, writes the current batsman's animator speed into animatorSpeedString
 * each frame.
 */
using UnityEngine;

public class AnimatorSpeedReporter : MonoBehaviour {

		public string animatorSpeedString;
		public Animator animator;
		public bool reportSpeed = false;

		// Update is called once per frame
		void Update () {
				if (reportSpeed) {
						if (animator == null) {
								// The lookup is retried every frame until it succeeds; exceptions
								// are swallowed and recorded as "catch".
								try {
										animator = Match.mmd.currentInnings.battingTeam.currentBatsman.animator;
								} catch (System.Exception) {
										animatorSpeedString = "catch";
								}
						}
						if (animator == null) {
								animatorSpeedString = "null";
								return;
						} else {
								animatorSpeedString = "Speed: " + animator.speed;
						}
				}
		}
}
