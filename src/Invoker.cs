/*
 * Runs a callback after a delay by starting a coroutine on a single scene instance reached through
 * a static field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Invoker : MonoBehaviour
{
    static Invoker instance;
    public void Awake()
    {
        instance = this;
    }

    public static void InvokeAfter(float seconds, UnityAction callback)
    {
        // An Invoker must have run Awake first; otherwise instance is null and this throws.
        instance._InvokeAfter(seconds, callback);   
    }

    public void _InvokeAfter(float seconds, UnityAction callback)
    {
        StartCoroutine(waitAndCall(new invokeWrapper(seconds, callback)));
    }

    IEnumerator waitAndCall(invokeWrapper iw)
    {
        yield return new WaitForSeconds(iw.seconds);
        iw.callback.Invoke();
    } 

    class invokeWrapper
    {
        public float seconds;
        public UnityAction callback;
        public invokeWrapper(float seconds, UnityAction callback)
        {
            this.seconds = seconds;
            this.callback = callback;
        }
    }

}
