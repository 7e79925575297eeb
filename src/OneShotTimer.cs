/*
 * Adds whole seconds supplied by the caller and fires the alarm once when passed time reaches
 * countDown. The per-update event fires on every update call.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class OneShotTimer {
  public string timerName = "mlTimer1";
  public int countDown= 60;
  public float passedTime;
  public bool isCompleted;

  [Header("Configuration")]
  public bool updateWhenClosed = true;
  public MyUnityEvent alarm;

  [Serializable]
  public class MyUnityEvent : UnityEvent<bool> {}

  public UnityEvent everySecondUpdate;

  public OneShotTimer(string timerName, int countDown, bool updateWhenClosed) {
    this.timerName = timerName;
    this.countDown = countDown;
    this.updateWhenClosed = updateWhenClosed;
    passedTime = 0;
  }

  public void update(int deltaSeconds) {
    passedTime += deltaSeconds;
    // The alarm fires once when time runs out; isCompleted prevents it from firing again.
    if (!isCompleted && passedTime >= countDown) award(false);
    // Still invoked after completion, on every update call.
    if (everySecondUpdate != null) everySecondUpdate.Invoke();
  }

  /// <summary>
  /// Also callable directly; the flag goes to alarm listeners, and update always passes false.
  /// </summary>
  public void award(bool calledWhenGameWasOff) {
    isCompleted = true;
    if (alarm != null) alarm.Invoke(calledWhenGameWasOff);
  }

  /// <summary>
  /// Example: countDown 3725 with 0 passed gives 1, 2, 5. After an overrun, 70 passed of 60 gives
  /// 0, 0, -10.
  /// </summary>
  public void getRemainingHMS(out int H, out int M, out int S) {
    int remainingSec = countDown - (int)passedTime;
    H  = remainingSec / 3600;
    remainingSec -= H*3600;
    M  = remainingSec / 60;
    remainingSec -= M*60;
    S = remainingSec;
  }
}
