/*
 * Turns the GlowingWicket component on this object on when the collision animation event fires and
 * off when the reset event fires.
 */
using UnityEngine;

public class AnimationEventReciverWickets : MonoBehaviour
{
    public void Awake()
    {
        go = GetComponent<GlowingWicket>();
    }
    public void ResetAnimationEvent()
    {
        go.enabled = false;
    }
    public void CollisionAnimationEvent()
    {
        go.enabled = true;
    }
    private GlowingWicket go;
}
