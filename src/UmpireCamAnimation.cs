/*
 * Caches the Animator and resets its speed to 1 whenever the object is enabled.
 */
using UnityEngine;

public class UmpireCamAnimation : MonoBehaviour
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
