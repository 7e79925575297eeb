/*
 * Component holding two private animation clip fields and no behavior.
 */
using UnityEngine;

public class AnimationStateChanging : MonoBehaviour 
{
    AnimationClip clip1;
    AnimationClip clip2;
}
