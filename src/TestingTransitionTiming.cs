/*
 * Logs real time since startup and the state's full path hash on every state enter and exit.
 * realtimeSinceStartup is unaffected by Time.timeScale.
 */
using UnityEngine;

public class TestingTransitionTiming : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("OnStateEnter" + Time.realtimeSinceStartup + " :: " + stateInfo.fullPathHash);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("OnStateExit" + Time.realtimeSinceStartup + " :: " + stateInfo.fullPathHash);
    }
}
