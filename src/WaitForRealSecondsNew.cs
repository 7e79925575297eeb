/*
 * Coroutine wait measured in real time since startup, so it still ends while Time.timeScale is
 * zero.
 */
using UnityEngine;

public sealed class WaitForRealSecondsNew : CustomYieldInstruction {

  readonly float _endTime;

  public WaitForRealSecondsNew(float seconds) {
    // The end time is fixed here, so the wait counts from construction.
    this._endTime = Time.realtimeSinceStartup + seconds;
  }

  public override bool keepWaiting {
    get { return _endTime > Time.realtimeSinceStartup; }
  }
}
