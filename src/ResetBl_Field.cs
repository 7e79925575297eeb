/*
 * Sets the named Animator bool to false each time the state this is attached to is entered.
 */
using UnityEngine;

public class ResetBl_Field : StateMachineBehaviour {
	public string boolToReset;
	public int hash;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		animator.SetBool (boolToReset, false);
	}
}
