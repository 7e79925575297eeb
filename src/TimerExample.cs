/*
 * Plain class, not a MonoBehaviour, whose two methods do nothing.
 */
using UnityEngine;

public class TimerExample
{
    public void OnEnable()
    {
    }
    public void OnDisable()
    {
    }
}
