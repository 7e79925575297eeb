/*
 * Keeps a list of named countdowns, measured in whole minutes, and saves them as JSON in
 * PlayerPrefs under "Saved_Timers_Json". A coroutine ticks them. setBreakTime registers a timer
 * for a key, and it does so only while that key's PlayerPrefs flag is nonzero. Each tick,
 * everyUpdate advances every timer by one second and copies the timer whose key equals
 * currentUITimerKey into timeSpanForUI and mltCountdown. It also drops an expired timer. On pause
 * the wall-clock time is stored, and on resume the seconds that passed are given to each timer
 * through awardWaitedTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CustomTimer : MonoBehaviour
{



    public static CustomTimer instance;
    int breakTime = 13;
    string timerKey;
    int updateRate = 1;
   
    public string currentUITimerKey;

    /// <summary>
    /// This is the live list. saveTimers also serializes this same list object.
    /// </summary>
    public List<CustomeTimerMAJ> timerList = new List<CustomeTimerMAJ>();

    bool containsKey;

   

    public System.TimeSpan timeSpanForUI;
    public System.TimeSpan mltCountdown;
    Coroutine updateRoutine;

    DateTime currentDate;
    DateTime oldDate;
    string json;
    /// <summary>
    /// Rebuilds timerList from the saved JSON before setting instance. The tick coroutine is
    /// started only if none is running yet.
    /// </summary>
    void Awake()
    {
        timerList.Clear();
        if (getSavedTimerObj() != null)
        {
            foreach (CustomeTimerMAJ timer1 in getSavedTimerObj().timerListToBeSaved)
            {
                timerList.Add(timer1);
            }
        }
       
        instance = this;

        if (updateRoutine == null)
        {
            updateRoutine = StartCoroutine(timerUpdate());
        }

    }

    void Start()
    {

    }



    /// <summary>
    /// PlayerPrefs.GetInt(key, 1) returns 1 for an unknown key, so the first call for a key adds a
    /// timer and writes 0 to that key. Later calls for that key only log, until the pref is set to
    /// nonzero again. currentUITimerKey and timeSpanForUI are updated even when no timer is added.
    /// </summary>
    public void setBreakTime(string key, int time)
    {
        timerKey = key;
        breakTime = time;
        currentUITimerKey = key;
        timeSpanForUI = System.TimeSpan.Zero;

        if (PlayerPrefs.GetInt(key, 1) != 0)
        {
            containsKey = false;
            CustomeTimerMAJ timer1 = new CustomeTimerMAJ();
            timer1.resetValues();
            timer1.timerKey = timerKey;
            timer1.breakTime = breakTime;
            timer1.setBreakTime(breakTime);

            if (timerList.Count > 0)
            {
                foreach (CustomeTimerMAJ timer in timerList)
                {
                    if (timer.timerKey == timer1.timerKey)
                    {
                        containsKey = true;
                    }
                }
            }
            else if (timerList.Count == 0) { containsKey = true; timerList.Add(timer1); PlayerPrefs.SetInt(timerKey, 0); MyDebug._log("TIMER IN COUNT ZERO ADD OBJECT "); }


            if (!containsKey)
            {
                timerList.Add(timer1);
                PlayerPrefs.SetInt(timerKey, 0);
                MyDebug._log("TIMER IN CONTAINS KEY FALSE ADD OBJECT");
            }
            else
            {
                // containsKey is a field, so it is set back to false here for the next call.
                containsKey = false;
            }

            saveTimers();
        }
        else
        {
            MyDebug._log("TIMER player pref is Zero");
        }
    }

    public void awardWaitedTime(int seconds)
    {
        if (timerList.Count > 0)
        {
            foreach (CustomeTimerMAJ timer in timerList)
            {
                timer.secondsInBackground(seconds);
            }
        }
    }

    public IEnumerator timerUpdate()
    {
        while (true)
        {
            everyUpdate();

            // Each pass counts as one second on every timer, because getSeconds decrements by one.
            yield return new WaitForRealSecondsNew(updateRate);
        }
    }

    void everyUpdate()
    {
        if (timerList.Count > 0)
        {

            foreach (CustomeTimerMAJ timer in timerList)
            {

                timer.getSeconds();

                if (timer.timerKey == currentUITimerKey)
                {
                     // timeSpanForUI gets the remaining whole minutes, and mltCountdown gets the
                     // seconds left in the current minute.
                     timeSpanForUI = System.TimeSpan.FromMinutes(timer.getFinalBreakTime());
                    mltCountdown = System.TimeSpan.FromSeconds(timer.seconds);
                }


                if (timer.getFinalBreakTime() <= 0)
                {
                    // Removing inside the foreach works only because the loop breaks right after
                    // it; going on with a modified List throws. At most one expired timer is
                    // removed per tick.
                    timerList.Remove(timer);

                    saveTimers();
                    break;
                }

            }
        }
    }

    /// <summary>
    /// Removes the timer shown in the UI and zeroes both displayed spans. If timers exist but none
    /// matches the UI key, the spans are left as they are.
    /// </summary>
    public void videoReward()
    {
        if (timerList.Count > 0)
        {

            foreach (CustomeTimerMAJ timer in timerList)
            {

                if (timer.timerKey == currentUITimerKey)
                {
                    timerList.Remove(timer);

                    saveTimers();
                    timeSpanForUI = new TimeSpan(0, 00, 00);
                    mltCountdown = new TimeSpan(0, 00, 00);
                    return;
                }

            }
        }
        else
        {
            timeSpanForUI = new TimeSpan(0, 00, 00);
            mltCountdown = new TimeSpan(0, 00, 00);
        }
    }

    public void OnApplicationPause(bool appJustPaused)
    {
        if (appJustPaused == true)
        {
            // Stored as DateTime.ToBinary text so that getAppOffTime can restore it with
            // FromBinary.
            PlayerPrefs.SetString("sysTimeString", System.DateTime.Now.ToBinary().ToString());
            saveTimers();
        }

        else
        {
            if (updateRoutine == null)
            {
                updateRoutine = StartCoroutine(timerUpdate());
            }

            getAppOffTime();
        }
    }

    /// <summary>
    /// If no time was stored, the default is the current time, so about zero seconds are awarded. A
    /// negative difference gives a negative count, and the loop in secondsInBackground then does
    /// not run.
    /// </summary>
    void getAppOffTime()
    {
        //Gives you current Time
        currentDate = System.DateTime.Now;

        //Gives you stored time
        oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysTimeString", System.DateTime.Now.ToBinary().ToString())));

        //Calculates Time difference
        TimeSpan difference = currentDate.Subtract(oldDate);

        instance.awardWaitedTime((int)difference.TotalSeconds);
    }

    public  void saveTimers()
    {
        SavedTimers saveTimer = new SavedTimers();
        saveTimer.timerListToBeSaved.Clear();
        // The saved object refers to timerList itself, so the JSON reflects the list as it is at
        // the moment of the call.
        saveTimer.timerListToBeSaved = timerList;
        json = JsonUtility.ToJson(saveTimer);
        PlayerPrefs.SetString("Saved_Timers_Json",json);
    }

    /// <summary>
    /// Replaces the timers in memory with the last saved state. Any change not yet written by
    /// saveTimers is lost.
    /// </summary>
    public void listRefresh()
    {
        timerList.Clear();

        SavedTimers savedTimers = getSavedTimerObj();
        if (savedTimers == null)
        {
            return;
        }

        foreach (CustomeTimerMAJ timer1 in savedTimers.timerListToBeSaved)
        {
            timerList.Add(timer1);
        }
    }

    SavedTimers getSavedTimerObj()
    {

       string json = PlayerPrefs.GetString("Saved_Timers_Json");

        SavedTimers savedTimer = new SavedTimers();

         return JsonUtility.FromJson<SavedTimers>(json);
    }
}

[System.Serializable]
internal class SavedTimers
{
    public List<CustomeTimerMAJ> timerListToBeSaved = new List<CustomeTimerMAJ>();
}
