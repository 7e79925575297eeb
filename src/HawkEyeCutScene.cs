/*
 * Plays a Hawk-Eye replay of an over's deliveries. StartCutScene clears players and umpires from
 * the field, switches to the cutscene camera, takes up to ten balls from the over at index overNo
 * - 2, and prepares one coloured LineRenderer per ball. Each UpdateCutScene starts the next ball
 * once the previous trace has finished, extends the current trace by six positions sampled from
 * BallDeliverer, and zooms the camera. A click after 0.5 seconds, or 9 seconds passing, hides the
 * traces and marks the cutscene ended; EndCutScene then restores the camera and returns everyone
 * to the stadium.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HawkEyeCutScene : CutScene
{

    public static HawkEyeCutScene instance;

    public GameObject cameraGO;
    Transform cameraTransform;
    Camera camera;
    public Material ballMaterial;

    public Transform camLocalPosition;

    public HawkeyePanel hawkeyePanel;

    public LineRenderer lineRenderer;
    List<BallChar> bcList;
    public bool isRunning;
    float timer;
    Vector3 cameraResetPositionLocal;
    Quaternion cameraResetRotationLocal;
    public bool HawkEyeRunning;

    /// <summary>
    /// One material per trace, indexed by ball; StartCutScene reads m[0] to m[9], and the panel
    /// receives the same array.
    /// </summary>
    public Material[] m;

    /// <summary>
    /// Starts far behind any real position, so the z comparison in updateHawkEyeBall is true for
    /// the first point of a new ball.
    /// </summary>
    Vector3 ballZPosition = Vector3.forward * -100000;
    LineRenderer[] lineRenderers;
    /// <summary>
    /// Count of balls started; the trace being drawn is at ballIndex - 1.
    /// </summary>
    int ballIndex;

    /// <summary>
    /// Points drawn for the current ball; each point is 0.01 s of flight time.
    /// </summary>
    int frameNumber;
    float timeElapsed;

    void Awake()
    {
        instance = this;
        camera = cameraGO.GetComponent<Camera>();
        cameraTransform = cameraGO.transform;
        lineRenderer.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        cutSceneEnded = false;
        canFinishCutScene = false;
    }

    public override void StartCutScene()
    {
        Match.mmd.currentInnings.battingTeam.currentBatsman.resetPlayerMachine();
        Match.mmd.currentInnings.battingTeam.runner.resetPlayerMachine();

        Match.mmd.currentInnings.battingTeam.currentBatsman.movePlayerOutOfStadium();
        Match.mmd.currentInnings.battingTeam.runner.movePlayerOutOfStadium();
        for (int i = 0; i < Match.mmd.currentInnings.bowlingTeam.rosterPlayers.Length; i++)
        {
            Match.mmd.currentInnings.bowlingTeam.rosterPlayers[i].movePlayerOutOfStadium();
        }
        Umpire.ump.moveUmpireOutOfStadium();
        // The leg umpire is moved only while recording is active, matching the same check in
        // EndCutScene.
        if(Prefences.p.IsRecordingActive())
        {
        LegUmpire.legUmp.moveUmpireOutOfStadium();}

        BallInformationHolder.ballInfo.gameObject.SetActive(false);
        BounceAt.bt.hidePointer();

        // Saved so ResetCameraSettings can undo the moves that SwitchCam1 makes.
        cameraResetPositionLocal = cameraTransform.localPosition;
        cameraResetRotationLocal = cameraTransform.localRotation;
        HawkEyeRunning = false;
        timer = 0;

        if (WicketCollider.wcl.glw.enabled == true)
        {
            WicketCollider.wcl.glw.enabled = false;
        }
        lineRenderer.gameObject.SetActive(true);


        GameHUD.instance.hideGameHUD();
        WicketCollider.wcl.resetWickets();
        hawkeyePanel.showPanel(true);
        cutSceneEnded = false;
        CamManager.cm.activateCutSceneCam(cameraGO);

        // For example, currentOver.overNo 5 reads overs[3].
        bcList = Match.mmd.currentInnings.overManager.overs[Match.mmd.currentInnings.overManager.currentOver.overNo - 1 - 1].balls;
        // Capped at ten because only ten line renderers and ten materials are used.
        if (bcList.Count > 10)
        {
            bcList = bcList.GetRange(0, 10);
        }
       
        // Traces are created once and reused on later replays; the clones share the original's
        // parent and take materials m[1] to m[9].
        if (lineRenderers == null)
        {
            lineRenderers = new LineRenderer[10]; lineRenderers[0] = lineRenderer; lineRenderers[0].material = m[0]; lineRenderers[0].GetComponentInChildren<MeshRenderer>().material = ballMaterial;
            for (int i = 1; i < lineRenderers.Length; i++)
            {
                lineRenderers[i] = (LineRenderer)Instantiate(lineRenderers[0], Vector3.zero, Quaternion.identity, lineRenderers[0].transform.parent);
                lineRenderers[i].material = m[i];
                lineRenderers[i].GetComponentInChildren<MeshRenderer>().material = ballMaterial;
            }
        }
        hawkeyePanel.populate(bcList, Match.mmd.currentInnings.bowlingTeam.currentBowler.info.name, m);
        // Reset so the first update starts ball 0.
        ballIndex = 0;
    }

    // Update is called once per frame
    public override void UpdateCutScene()
    {
        timer += Time.deltaTime;

        // Runs before the trace is indexed, so ballIndex is at least 1 when
        // lineRenderers[ballIndex - 1] is read.
        StartNextBall(bcList);

        updateHawkEyeBall(lineRenderers[ballIndex - 1]);

        // Clicks in the first 0.5 s are ignored; after that, a click or the timer passing 9 s ends
        // the replay.
        if (timer > 0.5f) 
        if (Input.GetMouseButtonDown(0) || timer > 9.0f)
        {
            GameHUD.instance.showGameHUD();
            hawkeyePanel.showPanel(false);
            lineRenderers[0].SetVertexCount(0);
            for (int i = 0; i < lineRenderers.Length; i++)
            {
                lineRenderers[i].gameObject.SetActive(false);
            }

            lineRenderer.gameObject.SetActive(false);
            cutSceneEnded = true;
        }

		SwitchCam1 ();
    }
	/// <summary>
	/// Narrows the field of view by 2.8 degrees per second (56 × 0.05), so going from 60 down to 46
	/// takes 5 s. It then snaps the camera to camLocalPosition with a field of view of 25, which
	/// stays below 46, so the snap repeats on every later frame.
	/// </summary>
	void SwitchCam1() {
		if (camera.fieldOfView > 46.0f)
		{
			camera.fieldOfView -= 56.0f * Time.deltaTime * 0.05f;
		}
		else
		{
			cameraTransform.position = camLocalPosition.position;
            cameraTransform.rotation = camLocalPosition.rotation;
            camera.fieldOfView = 25.0f;
		}
	}

    public override void EndCutScene()
    {
        ResetCameraSettings();
        CamManager.cm.deactivateCutSceneCam(cameraGO);

        Match.mmd.currentInnings.battingTeam.currentBatsman.returnPlayerToStadium();
        Match.mmd.currentInnings.battingTeam.runner.returnPlayerToStadium();
        for (int i = 0; i < Match.mmd.currentInnings.bowlingTeam.rosterPlayers.Length; i++)
        {
            Match.mmd.currentInnings.bowlingTeam.rosterPlayers[i].returnPlayerToStadium();
        }
        Umpire.ump.returnUmpireToStadium();
        if(Prefences.p.IsRecordingActive())
        {
        LegUmpire.legUmp.returnUmpireToStadium();}
        BallInformationHolder.ballInfo.gameObject.SetActive(true);

        hasShownCutScene = true;

    }

    /// <summary>
    /// Marks the cutscene as finished and not yet shown, so it can be played again.
    /// </summary>
    public override void resetCutscene()
    {
        cutSceneEnded = true;
        hasShownCutScene = false;
    }

    /// <summary>
    /// The field of view returns to a fixed 60, not to a value saved at the start.
    /// </summary>
    void ResetCameraSettings()
    {
        cameraTransform.localPosition = cameraResetPositionLocal;
        cameraTransform.localRotation = cameraResetRotationLocal;
        camera.fieldOfView = 60;
    }

    /// <summary>
    /// Starts a ball only when balls remain and no trace is running; MakeHawkEyeCalculations is
    /// called before ballPositionAtTime is sampled for that ball.
    /// </summary>
    void StartNextBall(List<BallChar> bc)
    {
        if (ballIndex < bc.Count)
        if (HawkEyeRunning == false)
        {
            BallDeliverer.bd.MakeHawkEyeCalculations(bc[ballIndex]);
            lineRenderers[ballIndex].gameObject.SetActive(true);
            lineRenderers[ballIndex].positionCount = 0;
            HawkEyeRunning = true;

            frameNumber = 0;
            timeElapsed = 0;
            ballZPosition = Vector3.forward * -100000;

            hawkeyePanel.showSpeed(ballIndex);
            ballIndex++;
        }

    }

    
    /// <summary>
    /// Each call adds six points 0.01 s apart and moves the ball mesh to the newest one, until a
    /// point reaches the batting wicket's z. HawkEyeRunning is then cleared so StartNextBall begins
    /// the next ball. The z check runs before each batch, so the last batch can go up to five
    /// points past the wicket.
    /// </summary>
    void updateHawkEyeBall(LineRenderer lr)   
    {
        if (lr != null)
        {
            if (ballZPosition.z < StdPositions.s.battingWicket.position.z)
            {
                do
                {
                    frameNumber++;
                    lr.positionCount = frameNumber;
                    timeElapsed = frameNumber * 0.01f;
                    ballZPosition = BallDeliverer.bd.ballPositionAtTime(timeElapsed);
                    lr.SetPosition(frameNumber-1, ballZPosition);
                    lr.GetComponentInChildren<MeshRenderer>().transform.position = ballZPosition;
                } while (frameNumber % 6 != 0);
            }



            else
            {
                HawkEyeRunning = false;
            }
        }
    }
}   
