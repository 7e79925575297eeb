/*
 * Samples this object's position and rotation every frame into a capped list, together with a
 * running time that follows the Animator's speed. On playback it poses the object by interpolating
 * between samples at a fractional frame index supplied by RecordManager. If an Animator is
 * attached, its built-in recorder is started, stopped and scrubbed alongside the samples. The
 * expected order is initialize, then reset and startRecording, then recordFrame once per frame,
 * then stopRecording. After that come startPlayBack, playFrame per frame and stopPlayBack. reset
 * writes to RecordManager.Instance, so that singleton must already exist.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class RecordElement : MonoBehaviour
{

    public Animator animator;

    /// <summary>
    /// Recorded samples, oldest first; never longer than frameCount.
    /// </summary>
    public List<Frame> frames = new List<Frame>();

    public int frameCount;

    public int frameNo = 0;

    Transform element;
    
    public Frame Initialframe;

    /// <summary>
    /// Running sample time, advanced by deltaTime scaled by the Animator's speed.
    /// </summary>
    float ta = 0;

    public void initialize(int frameCount)
    {
        Initialframe = new Frame(transform.position, transform.rotation, 0);
        this.frameCount = frameCount;

        if (GetComponent<Animator>() != null)
        {
            animator = GetComponent<Animator>();
        }
        else
        {
            animator = null;
        }

        // Only reserves capacity; the list starts empty.
        frames = new List<Frame>(frameCount);


    }

    public void reset()
    {
        RecordManager.Instance.slowDownTime = 0;
        RecordManager.Instance.isSlowDown = false;
        frames.Clear();
        frameNo = 0;
    }

    public void startRecording()
    {
        if (animator != null)
        {
            animator.StartRecording(frameCount);
        }

        // Restarting the clock here keeps the first sample's time near zero for each take.
        ta = 0;
        getInitial();
    }

    public void stopRecording()
    {
        if (animator != null)
        {
            animator.StopRecording();
        }
    }

    public void startPlayBack(float playbackTime, float clipTime, float frameNoF)
    {
        if (animator != null)
        {
            animator.StartPlayback();
            animator.playbackTime = animator.recorderStartTime + clipTime;
        }
        playFrame(playbackTime, clipTime, frameNoF);
    }

    public void stopPlayBack()
    {
        resume_To_Initial();
        if (animator != null)
        {
            animator.StopPlayback();
        }
    }

    public void recordFrame()
    {
        // No sample is taken while the pause panel is open or an ad is showing, so the timeline
        // skips those frames.
        if (!(PauseMenu.pm.pausePanel.activeSelf || SwitchKill.IsAdShowing))
        {
            if (frames.Count < frameCount)
            {
                if (animator == null)
                {
                    ta += Time.deltaTime;

                }
                else
                {
                    // With speed 0.5 and deltaTime 0.02, ta grows by 0.01, keeping sample times in
                    // Animator time.
                    ta += Time.deltaTime * animator.speed;
                }
                frames.Add(new Frame(transform.position, transform.rotation, ta));


            }
            else
            {
                MyDebug.LogGreen("animator:::", animator);
                Debug.Log("a::", this);
                ta += Time.deltaTime * (animator == null ? 1f : animator.speed);
                // Once full, the oldest sample is dropped, so the list keeps a sliding window of
                // the last frameCount frames.
                frames.RemoveAt(0);
                frames.Add(new Frame(transform.position, transform.rotation, ta));
            }
        }


    }


    public void getInitial()
    {
        Initialframe.position = transform.position;
        Initialframe.rotation = transform.rotation;

    }


    /// <summary>
    /// frameNo 3.25 gives index 3 and weight 0.25. Position and rotation then move 25% of the way
    /// from frames[4] to frames[5], while Animator time blends frames[3] and frames[4]. The caller
    /// must keep frameNo + 2 within the list, or indexing throws.
    /// </summary>
    public void playFrame(float playbackTime, float clipTime, float frameNo)
    {
        float frameF = frameNo;
        this.frameNo = Mathf.FloorToInt(frameF);
        float weight = frameF - this.frameNo;

        if (!frames[this.frameNo].Equals(null))
        {
            if (!frames[this.frameNo + 1].Equals(null))
            {
                if (!frames[this.frameNo + 2].Equals(null))
                {
                    transform.position = Vector3.Lerp(frames[this.frameNo + 1].position, frames[this.frameNo + 2].position, weight);
                    transform.rotation = Quaternion.Lerp(frames[this.frameNo + 1].rotation, frames[this.frameNo + 2].rotation, weight);
                    if (animator != null)
                    {
                        // If the sample time is past the recorder's stop time, playback is held
                        // 0.03 before the end.
                        if (frames[this.frameNo].playbackTime + animator.recorderStartTime > animator.recorderStopTime)
                        {
                            animator.playbackTime = animator.recorderStopTime - 0.03f;
                        }
                        else
                        {
                            animator.playbackTime = Mathf.Lerp(frames[this.frameNo].playbackTime, frames[this.frameNo + 1].playbackTime, weight);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves to the last recorded sample, not to Initialframe; frames must not be empty.
    /// </summary>
    public void resume_To_Initial()
    {
        transform.position = frames[frames.Count - 1].position;
        transform.rotation = frames[frames.Count - 1].rotation;

        if (animator)
        {
            animator.playbackTime = animator.recorderStopTime;
        }
    }
}


/// <summary>
/// One recorded sample: world pose plus the running time, which playFrame blends into Animator
/// playback time.
/// </summary>
[System.Serializable]
public struct Frame
{
    public Vector3 position;
    public Quaternion rotation;
    public float playbackTime;

    public Frame(Vector3 position, Quaternion rotation, float playbackTime)
    {
        this.position = position;
        this.rotation = rotation;
        this.playbackTime = playbackTime;
    }
}
