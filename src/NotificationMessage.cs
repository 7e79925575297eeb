/*
 * Shows one timed on-screen message through a single shared instance. ComeAndShow sets the text
 * and fires the entry trigger, and the Going coroutine fires the exit trigger three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;



public class NotificationMessage : MonoBehaviour {
    public Animator animator;
    public Text messageText;
    public static NotificationMessage nm;
    private bool messageShowing;

    public void Awake()
    {
        // A second copy removes only this component, so the first one stays the shared instance
        // held in nm.
        if (nm != null)
        {
            if (nm != this)
            {
                DestroyImmediate(this);
            }
        }
        else
        {
            nm = this;
            animator = GetComponentInChildren<Animator>();
            messageText = GetComponentInChildren<Text>();
        }

    }

    public void ComeAndShow(string message)
    {
        // A new message is dropped, not queued, until Going clears the flag about three seconds
        // after the current one started.
        if (messageShowing)
            return;
        messageShowing = true;
        messageText.text = message;
        animator.SetTrigger(AnHash.Comming);
        StartCoroutine(Going());
    }

    IEnumerator Going()
    {
        yield return new WaitForSeconds(3);
        animator.SetTrigger(AnHash.Going);
        messageShowing = false;
    }

 
}
