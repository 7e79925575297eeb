/*
 * Coordinates every RecordElement in the scene and a separate Animator, gameStateRecorder, to
 * record a clip and replay it. Awake publishes the instance, and Start collects and initializes
 * the elements. Update then either records one frame or plays one frame, depending on isRecording
 * and isPlaying. During playback, playBackTime is converted to a fractional frame index using the
 * first element's sample times, and that same index drives all elements. While recording, the
 * inning state is written as an integer parameter so the Animator recorder captures it, and
 * getRecordedInningState reads it back during playback. An optional schedule changes
 * Time.timeScale at given playback times.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordManager : MonoBehaviour
{

    //Singleton
    public static RecordManager Instance;

    public List<RecordElement> recordElements = new List<RecordElement>();

    public Animator gameStateRecorder;

    public float playBackTime;

    public bool isPlaying;

    public bool isRecording;

    public float clipTime;

    public int frameCount;

    public float legHitTime;

    public float slowDownTime;

    public bool isSlowDown;

    bool isAssign;

    public GameObject recordCam;

    public Texture PlayTexture, PauseTexture, REPlayTexture;

    [Header("Variable Timescale")] bool hasVariableTimeScale = false;
    /// <summary>
    /// Parallel arrays: once playBackTime passes varryTimeScaleAt[i], Time.timeScale becomes
    /// variableTimeScales[i].
    /// </summary>
    float[] varryTimeScaleAt;
    float[] variableTimeScales;
    int idx = 0;
    int frameNumber, lastFrameNumber;
    /// <summary>
    /// True only on a playback frame where the first element's integer frame index changed.
    /// </summary>
    bool val = false;

    void Start()
    {
        isSlowDown = false;
        isAssign = false;
        slowDownTime = 0;
        isPlaying = false;
        isRecording = false;
        // Passed to every element as its sample cap and to the Animator recorder as its frame
        // count.
        frameCount = 10000;
        initialization();

        if (Umpire.ump != null)
        {
            Umpire.ump.animator.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        Instance = this;
    }

    public void initialization()
    {
        // Appends rather than replaces, so calling this again lists each element twice.
        recordElements.AddRange(FindObjectsOfType<RecordElement>());
        isPlaying = false;
        foreach (RecordElement element in recordElements)
        {
            element.initialize(frameCount);
        }
    }

    void Update()
    {

        if (isRecording)
        {
            RecordFrame();
        }
        else if (isPlaying)
        {
            PlayFrame();
        }





    }

    public void startPlayBack(float skipByTime, bool hasVariableTimeScale = false)
    {
        this.hasVariableTimeScale = hasVariableTimeScale;
        isPlaying = true;
        playBackTime = skipByTime;
        // The first element's samples set the frame index for every element.
        float frameNoF = getFrameNoFloatFromPlayBackTime(recordElements[0], playBackTime, clipTime);
        foreach (RecordElement element in recordElements)
        {
            element.startPlayBack(playBackTime, clipTime, frameNoF);
        }
        gameStateRecorder.StartPlayback();
        gameStateRecorder.playbackTime = gameStateRecorder.recorderStartTime + playBackTime;
        // Replay runs at 0.7 speed until a schedule entry or stopPlayBack changes it.
        Time.timeScale = 0.7f;


        CamManager.cm.activateCutSceneCam(recordCam);
        val = true;
        // -1 makes the first PlayFrame report a new frame.
        lastFrameNumber = -1;
    }



    /// <summary>
    /// Repositions an active playback at a new time; unlike startPlayBack, it leaves Time.timeScale
    /// and the camera unchanged.
    /// </summary>
    public void Rewind(float playBackTime, bool hasVariableTimeScale = false)
    {
        this.hasVariableTimeScale = hasVariableTimeScale;
        isPlaying = true;
        this.playBackTime = playBackTime;
        float frameNoF = getFrameNoFloatFromPlayBackTime(recordElements[0], playBackTime, clipTime);
        foreach (RecordElement element in recordElements)
        {
            // Passes the field, which now holds the new time, so it matches the frame index.
            element.startPlayBack(this.playBackTime, clipTime, frameNoF);
        }
        gameStateRecorder.StartPlayback();
        gameStateRecorder.playbackTime = gameStateRecorder.recorderStartTime + playBackTime;
        val = true;
        lastFrameNumber = -1;
    }

    public void startPlayBack(float skipByTime, float[] varryTimeScaleAt, float[] variableTimeScales)
    {

        // Resets the schedule cursor before delegating, so the schedule starts from its first
        // entry.
        idx = 0;
        this.varryTimeScaleAt = varryTimeScaleAt;
        this.variableTimeScales = variableTimeScales;
        startPlayBack(skipByTime, true);
    }

    void RecordFrame()
    {
        // Uses scaled deltaTime, matching how elements advance their own sample times.
        clipTime += Time.deltaTime;
        if (RecordManager.Instance.isSlowDown)
            slowDownTime = clipTime;
        foreach (RecordElement element in recordElements)
        {
            element.recordFrame();
        }
        // Stored every frame so the Animator recorder captures the inning state over time.
        gameStateRecorder.SetInteger(AnHash.gameStateInt, InningStates.getHashFromState(Match.mmd.currentInnings.inningStates));
    }

    void PlayFrame()
    {
        if (BallInformationHolder.ballInfo.transform.parent)
        {
            BallInformationHolder.ballInfo.transform.parent = null;
        }
        playBackTime += Time.deltaTime;
        // At most one schedule entry is applied per frame; entries must be in ascending time
        // order.
        if (hasVariableTimeScale && idx < varryTimeScaleAt.Length)
        {
            if (playBackTime > varryTimeScaleAt[idx])
            {
                Time.timeScale = variableTimeScales[idx];
                idx++;
            }
        }

        // Playback ends 0.5 before the clip's end: with clipTime 8 it stops once playBackTime
        // reaches 7.5.
        if (playBackTime < clipTime - 0.5f)
        {
            float frameNoF = getFrameNoFloatFromPlayBackTime(recordElements[0], playBackTime, clipTime);
            foreach (RecordElement element in recordElements)
            {
                element.playFrame(playBackTime, clipTime, frameNoF);

            }
            gameStateRecorder.playbackTime = playBackTime;

        }
        else
        {
            stopPlayBack();
        }


        // Releasing the left mouse button skips the replay, except during an LBW or DRS review.
        if (Input.GetMouseButtonUp(0) && !Umpire.ump.isLbwOrDrs)
        {
            stopPlayBack();
        }

        frameNumber = recordElements[0].frameNo;

        if (frameNumber != lastFrameNumber)
            val = true;
        else
            val = false;

        lastFrameNumber = frameNumber;

    }

    public void stopPlayBack()
    {
        // Poses every element 0.3 before the clip's end before ending playback. Each element's
        // stopPlayBack then moves it to its last sample.
        float frameNoF = getFrameNoFloatFromPlayBackTime(recordElements[0], clipTime - 0.3f, clipTime);
        foreach (RecordElement element in recordElements)
        {
            element.playFrame(clipTime - 0.3f, clipTime, frameNoF);
        }
        gameStateRecorder.playbackTime = clipTime;
        isPlaying = false;
        foreach (RecordElement element in recordElements)
        {
            element.stopPlayBack();
        }
        gameStateRecorder.StopPlayback();
        CamManager.cm.deactivateCutSceneCam(recordCam);
        // Restores normal speed whatever the replay or its schedule set.
        Time.timeScale = CustomBuildSettings.timeScale_Normal;




    }

    public void startRecording()
    {
        // Recording is skipped unless replay or recording is enabled in preferences; stopRecording
        // uses the same check.
        if (!(Prefences.p.IsReplayActive() || Prefences.p.IsRecordingActive())) return;
        clipTime = 0;
        isRecording = true;
        foreach (RecordElement element in recordElements)
        {
            // Clears the previous take before starting the new one.
            element.reset();
            element.startRecording();
        }
        gameStateRecorder.StartRecording(frameCount);
    }

    public void stopRecording()
    {
        if (!(Prefences.p.IsReplayActive() || Prefences.p.IsRecordingActive())) return;
        isRecording = false;
        foreach (RecordElement element in recordElements)
        {
            element.stopRecording();
        }
        gameStateRecorder.StopRecording();
    }

    public string getRecordedInningState()
    {
        return InningStates.getStateFromHash(gameStateRecorder.GetInteger(AnHash.gameStateInt));
    }

    /// <summary>
    /// Only reads val; PlayFrame is where it is updated.
    /// </summary>
    public bool isFrameFirstTimePlayedAndUpdate()
    {
        return val;
    }

    /// <summary>
    /// Starts from a guess that assumes evenly spaced samples, then walks toward the pair whose
    /// times bracket playbackTime. With 501 samples, playbackTime 2 and clipTime 10, the guess is
    /// 500 * 2 / 10 = 100. If frames[100] and frames[101] bracket 2, the result is 100 plus the
    /// fraction between their times.
    /// </summary>
    public float getFrameNoFloatFromPlayBackTime(RecordElement syncRecodElement, float playbackTime, float clipTime)
    {
        List<Frame> frames = syncRecodElement.frames;
        float frameNoF = ((frames.Count - 1) * playbackTime) / (clipTime);
        int frameNo = Mathf.FloorToInt(frameNoF);

        while (true)
        {
            // Within five samples of either end, the search stops and the clamped guess is used.
            if (frameNo < 5 || frameNo > (frames.Count - 5))
                break;
            Frame fr0 = frames[frameNo], fr1 = frames[frameNo + 1];
            if ((fr0.playbackTime <= playbackTime && fr1.playbackTime >= playbackTime))
            {
                return frameNo + Mathf.InverseLerp(fr0.playbackTime, fr1.playbackTime, playbackTime);
            }
            else if (frames[frameNo].playbackTime > playbackTime)
            {
                frameNo--;
                continue;
            }
            else if (frames[frameNo + 1].playbackTime < playbackTime)
            {
                frameNo++;
                continue;
            }
        }
        // The upper bound of Count - 1.001 keeps the floored index below the last sample.
        return Mathf.Clamp(frameNoF, 0, frames.Count - 1.001f);
    }
}
