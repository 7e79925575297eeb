/*
 * Holds an Animator and four UI Image references as public fields, assigned from the Unity
 * inspector or by other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class HawkEyeController : MonoBehaviour {
    public Animator animator;
    public Image blast;
    public Image decisionPending;
    public Image notOut;
    public Image Out; 


    public void SetOutHawkEyeScreen(Image aBlast, Image aDecision, Image aOut)
    {

    }

}
