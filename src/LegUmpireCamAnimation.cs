/*
 * Caches this object's Animator on wake and restores normal playback speed whenever enabled.
 */
using UnityEngine;

public class LegUmpireCamAnimation : MonoBehaviour
{

    public Animator animator;

    public void Awake()
    {
        animator = GetComponent<Animator>();
    }
    private void OnEnable()
    {
        animator.speed = 1;
    }
}
