/*
 * Runs a persistent repeating timer that, every countDown seconds of real time, advances the
 * live-series data and raises the alarm event. Awake registers the component with MLTimerManager
 * by GameObject name and keeps only the first of a name; Start launches timerUpdate, which ticks
 * by updateRate and calls award whenever passedTime reaches countDown. getServerTime posts a form
 * request, parses the returned serverTime and stores it to the minute, refreshing the UI except on
 * the first call from Start. The paused flag lives in PlayerPrefs and so persists between
 * sessions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using Pathfinding.Serialization.JsonFx;


class MLTimer : MonoBehaviour
{
    public string timerName = "mlTimer1";
    public int updateRate = 1;
    public int countDown = 60;
    /// <summary>
    /// Tried in order by ParseExact; the shorter patterns accept single-digit day, month or time
    /// parts.
    /// </summary>
    string[] dateformats = new string[] { "dd-MM-yyyy h:mm:ss tt", "d-MM-yyyy h:mm:ss tt", "d-MM-yyyy h:mm:ss tt", "dd-MM-yyyy h:m:s tt", "d-M-yyyy h:m:s tt" };

    [Header("Configuration")]
    public bool updateWhenClosed = true;
    public int maxCallsWhenClosed = 100;
    public Color color;
    public int startSettings = 0;
    [System.Serializable]
    public class MyUnityEvent : UnityEvent<bool> { }
    public MyUnityEvent alarm;
    public UnityEvent everyUpdate;


    //PRIVATES
    private Coroutine updateRoutine;
    private bool isCallingFromStart = false;
    public static MLTimer instance;

    private int appWasOffForSeconds = 0;
    int numberOFTimesToCall = 0;
    bool isTimeRequestDone = false;

    public float passedTime;



    public bool isPaused
    {
        // Read from PlayerPrefs on every access; the key contains no timer name, so every MLTimer
        // shares the flag.
        get { return PlayerPrefs.GetInt("MlTimer" + "-" + "isPaused", 0) == 1; }
        set
        {
            if (value == false)
            {
                // Unpausing restarts the current period from zero rather than resuming it.
                passedTime = 0;
            }
            PlayerPrefs.SetInt("MlTimer" + "-" + "isPaused", value == true ? 1 : 0);
        }
    }

    public void Awake()
    {
        // add to timer list
        if (MLTimerManager.AddTimer(this))
        {
            instance = this;
            DontDestroyOnLoad(this);
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this);
        }

    }

    public void Start()
    {
        if (updateRoutine == null)
        {
            // Marks the first request so a failure then neither clears isEventsDataAvailable nor
            // refreshes the UI.
            isCallingFromStart = true;
            if (LiveSeriesData.instance.isLiveEventFeatureActive || SplLiveSeriesData.instance.isSplLiveEventFeatureActive)
            {
                StartCoroutine(getServerTime());
            }
            updateRoutine = StartCoroutine(timerUpdate());
        }
    }


    public IEnumerator getServerTime()
    {
        isTimeRequestDone = false;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            WWWForm form = new WWWForm();
            form.AddField("partnerName", "nordaro");
            UnityWebRequest www = UnityWebRequest.Post("https://liveapi.nordaro.example/1.0/Gettime", form);

            www.SetRequestHeader("Accept", "application/x-www-form-urlencoded");
            www.uploadHandler.contentType = "application/x-www-form-urlencoded";
            yield return www.Send();

            if (www.isNetworkError || www.isHttpError)
            {
                MyDebug._log($"request Error  {www.error}");
            }
            else
            {
                MyDebug._log("Form upload complete!" + $"{www.downloadHandler.text}");
                if (www.downloadHandler.text != null)
                {
                    // The request counts as done once a body arrives, even if parsing below fails;
                    // a parse error leaves the stored server time unchanged.
                    LiveSeriesData.instance.timeSinceLastRequest = TimeSpan.FromSeconds(0);
                    isTimeRequestDone = true;
                    try
                    {
                        var dictionary = JsonReader.Deserialize<Dictionary<string, string>>(www.downloadHandler.text);
                        var time = DateTime.ParseExact(($"{dictionary["serverTime"]}"), dateformats, CultureInfo.InvariantCulture, DateTimeStyles.None);
                        // Seconds are dropped: a reply of 4:07:39 PM is stored as 16:07 with zero
                        // seconds.
                        LiveSeriesData.instance.serverDateTime = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0, 0);
                        if (!isCallingFromStart)
                            LiveSeriesData.instance.refreshAllUI();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
        else if (!isCallingFromStart)
        {
            LiveSeriesData.instance.isEventsDataAvailable = false;
            LiveSeriesData.instance.refreshAllUI();
        }

        // A failed or unanswered request after the first marks events data unavailable and
        // refreshes the UI.
        if (isTimeRequestDone == false && !isCallingFromStart)
        {
            LiveSeriesData.instance.isEventsDataAvailable = false;
            LiveSeriesData.instance.refreshAllUI();
        }
        // Cleared here so later calls, such as from OnApplicationPause, take the refreshing paths.
        isCallingFromStart = false;
        yield return null;
    }



    public IEnumerator timerUpdate()
    {
        while (true)
        {
            if (isPaused)
            {
                if (everyUpdate != null) everyUpdate.Invoke();
                yield return new WaitForRealSeconds(updateRate);
                continue;
            }
            // With updateRate 7 and countDown 60, the ninth tick reaches 63, awards once and
            // carries 3 into the next period.
            passedTime += updateRate;
            if (passedTime >= countDown)
            {
                passedTime = passedTime - countDown;
                award(1, false);
            }
            if (everyUpdate != null) everyUpdate.Invoke();
            yield return new WaitForRealSeconds(updateRate);
        }
    }

    public void award(int numberOFTimesToCall, bool calledWhenGameWasOff)
    {
        // Each pass advances both data sets and raises alarm with the given flag; the UI is
        // refreshed once after the loop.
        while (numberOFTimesToCall > 0)
        {
            if (LiveSeriesData.instance != null)
            {
                LiveSeriesData.instance.addTimeSpan();
            }

            if (SplLiveSeriesData.instance != null)
            {
                SplLiveSeriesData.instance.addTimeSpan();
            }

            if (alarm != null)
                alarm.Invoke(calledWhenGameWasOff);
            numberOFTimesToCall--;
        }

        if (LiveSeriesData.instance != null)
        {
            LiveSeriesData.instance.refreshAllUI();
        }
    }

    public void OnApplicationQuit()
    {
    }


    public void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            // On resume the period restarts from zero; time spent in the background is not awarded
            // here.
            passedTime = 0;
            if (LiveSeriesData.instance.isLiveEventFeatureActive)
            {
                StartCoroutine(getServerTime());
            }
        }
    }

    public TimeSpan timeRemaining
    {
        // With countDown 60 and passedTime 45.5 this gives 14 seconds, as the cast truncates.
        get { return new TimeSpan(0, 0, (int)(countDown - passedTime)); }
    }
}

class MLTimerManager
{
    /// <summary>
    /// AddTimer matches entries by GameObject name, while getTimer matches by timerName.
    /// </summary>
    public static List<MLTimer> allTimers = new List<MLTimer>();

    public static bool AddTimer(MLTimer mlTimer)
    {
        foreach (MLTimer timers in allTimers)
        {
            if (timers.name == mlTimer.name) return false;
        }
        allTimers.Add(mlTimer);
        return true;
    }

    public static MLTimer getTimer(string timerName)
    {
        foreach (MLTimer timer in allTimers)
        {
            if (timer.timerName == timerName)
            {
                return timer;
            }
        }
        return null;
    }
}

public sealed class WaitForRealSeconds : CustomYieldInstruction
{
    readonly float _endTime;
    public override bool keepWaiting
    {
        // Uses unscaled real time, so the wait runs on even when Time.timeScale is zero.
        get { return _endTime > Time.realtimeSinceStartup; }
    }

    public WaitForRealSeconds(float seconds)
    {
        _endTime = Time.realtimeSinceStartup + seconds;
    }
}
