/*
 * Holds one serializable countdown. A seconds counter wraps from 0 back to 60, and each wrap adds
 * one minute of spent time. The minutes remaining are breakTime minus that spent time, never below
 * zero.
 */
using UnityEngine;

[System.Serializable]
public class CustomeTimerMAJ
{
    public string timerKey;
    public int breakTime;
    public int timeSinceLastCheck;
    public int waitingInterval = 1;
    public int seconds = 60;

    public void setBreakTime(int minutes)
    {

        this.breakTime = minutes;

    }

    /// <summary>
    /// Simulates n one-second ticks and stops early once no time remains. For example, a 13-minute
    /// timer reaches zero after 61 + 12×60 = 781 calls.
    /// </summary>
    public void secondsInBackground(int numberOFTimesToCall)
    {

        for (; numberOFTimesToCall > 0; numberOFTimesToCall--)
        {
           seconds = getSeconds();
            if (getFinalBreakTime() <= 0)
            {
                break;
            }

        }
        seconds = seconds;
    }
    /// <summary>
    /// Starting from 60, calls 1 to 60 count down to 0. Call 61 resets to 60, adds one minute
    /// through timeSpent and returns 59.
    /// </summary>
    public int getSeconds()
    {
        if (seconds <= 0)
        {
            seconds = 60;
            timeSpent();
        }
        seconds--;
        return seconds;
    }
    public void timeSpent()
    {
        this.timeSinceLastCheck += waitingInterval;
    }

    public int getFinalBreakTime()
    {

        int finalBreakTime = breakTime - timeSinceLastCheck;
        if (finalBreakTime <= 0)
        {
            finalBreakTime = 0;
        }
        return finalBreakTime;
    }

    public void resetValues()
    {
        this.breakTime = 0;
        this.timeSinceLastCheck = 0;

    }



}
