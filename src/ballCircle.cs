/*
 * Drives the ball's trail from the innings state and replay status. During live play, a hit ball
 * in flight gets a thin, short-lived trail. During a replay of that state, it gets a wider, longer
 * trail. Otherwise the trail is off. The obsolete method also tinted a circle by ball speed and
 * faded it by camera distance, using calculateRequiredScale for size. All shared state is read
 * from static singletons.
 */
using UnityEngine;

public class ballCircle:MonoBehaviour {

	/// How we're going to pass colour from Fast to Slow
	public Gradient g;

	public TrailRenderer trailRenderer;
	public Material circleMaterial;
	public Sprite circleSprite;
	public MeshRenderer mr;
	/// Range for transparency to fade in the circle
	public float startShowing;
	public float fullyVisible;
	public Color cSlow;
	public Color cFast;

	public static ballCircle bc;

	float distance;
	
	Color c = Color.red;

	public float targetSize;
	
	Vector3 p1 = new Vector3(0, 0, 0);
	Vector3 p2 = new Vector3(0, 0, 0);


	void Awake() {// Only set for 1 graphic, won't work for multiple graphics.
		bc = this;
	}

	void Start() {
		// Both values come from the shared material, so colour changes reach every renderer using
		// it.
		c = GetComponent<Renderer>().sharedMaterial.GetColor("_Color");
		circleMaterial = GetComponent<Renderer>().sharedMaterial;
	}


	/// <summary>
	/// Obsolete with error set to true, so any call to it fails to compile.
	/// </summary>
	[System.Obsolete("Old method, will be removed", true)]
	public void Update22222() {
		
		string inning = Match.mmd.currentInnings.inningStates;
		
		if (RecordManager.Instance != null) {
			if (!RecordManager.Instance.isPlaying) {

				if (inning == "ballHitTravelling_5" || inning == "balldelivered_3") {
						trailRenderer.enabled = true;
										
						transform.LookAt(CamManager.cm.currentMainCamera.transform);


						// Applying the colour based on Gradient for Slow to Fast transition
						c = g.Evaluate(Mathf.Clamp01(Mathf.InverseLerp(BowlingAI.bAI.slowestBallSpeed, BowlingAI.bAI.fastestBallSpeed ,BallInformationHolder.ballInfo.actualSpeed)));

						// Calculate Fade In
						distance = Vector3.Distance(CamManager.cm.currentMainCamera.transform.position,this.transform.position);

						calculateRequiredScale(distance);

						// For example, with startShowing 10, fullyVisible 20 and distance 15,
						// alpha is 0.5; at or below startShowing it is 0.
						if ( distance > startShowing) {
							if( distance > fullyVisible) {
								c.a = 1;
							} else {
								c.a = Mathf.InverseLerp(startShowing,fullyVisible, distance);
							}									
						} else {
							c.a = 0;
						}

						// Change Scale
						if (Match.mmd.currentInnings.inningStates == "ballHitTravelling_5") {
							// A travelling hit ball gets the size computed for its distance and is
							// forced opaque, overriding the fade.
							transform.localScale = new Vector3(1,1,1)*targetSize;
							c.a = 1;
						}
						else transform.localScale = new Vector3(0.2f,0.2f,0.2f);

						circleMaterial.SetColor("_Color", c);

						return;
				}
			}
		}

		// reset
		c.a = 0;
		circleMaterial.SetColor("_Color", c);
		trailRenderer.enabled = false;
		
	}

	public void Update() {
		string inning = Match.mmd.currentInnings.inningStates;


		// Applies only to live play while a hit ball is in flight.
		if (RecordManager.Instance != null && !RecordManager.Instance.isPlaying && inning == "ballHitTravelling_5") {

					if (BallInformationHolder.ballInfo.transform.parent != null)
					{
						// If the ball is parented to anything other than its tween parent, no
						// trail is shown.
						if (BallInformationHolder.ballInfo.transform.parent != BallInformationHolder.ballInfo.tempBallParentForTween)
						{
							bool snick = BallInformationHolder.ballInfo.Snick;
							trailRenderer.enabled = false;
							return;
						}
					}
					else if (BallInformationHolder.ballInfo.Snick)
					{
						trailRenderer.enabled = false;
						return;
					}

					
					trailRenderer.startWidth = 0.07f;
					trailRenderer.time = 0.1f;
					trailRenderer.enabled = true;

					transform.LookAt(CamManager.cm.currentMainCamera.transform);
					return;
		}

		// In replay, the recorded innings state is used instead of the live one.
		if (RecordManager.Instance != null && RecordManager.Instance.isPlaying && RecordManager.Instance.getRecordedInningState() == "ballHitTravelling_5") {
				// Below a height of 1.5, the trail's old points are wiped. Control then falls
				// through to the lines below, which enable the trail again.
				if (BallInformationHolder.ballInfo.transform.position.y < 1.5f)
				{
					trailRenderer.Clear(); //Only clear when ball below certain height
					trailRenderer.enabled = false;
				}
				else if (BallInformationHolder.ballInfo.ballchar.outType == OUT_TYPE.WK_CAUGHT) {
					trailRenderer.enabled = false;
					return;
				}

				trailRenderer.startWidth = 0.1f;
				trailRenderer.time = 0.3f;

				trailRenderer.enabled = true;
				transform.LookAt(CamManager.cm.currentMainCamera.transform);
				return;
		}

		// Any other state, or a missing RecordManager, leaves the trail off.
		trailRenderer.enabled = false;
	}

	/// <summary>
	/// Returns the world-space length of 5% of the viewport height at this depth, so an object of
	/// that size looks the same on screen at any distance. The result is also stored in targetSize.
	/// </summary>
	float calculateRequiredScale(float distance) {
		Camera mainCamera = CamManager.cm.currentMainCamera;

		p1 = mainCamera.ViewportToWorldPoint(new Vector3(0f, 0, distance));
		p2 = mainCamera.ViewportToWorldPoint(new Vector3(0f, 0.05f, distance));
		targetSize = Vector3.Distance(p1, p2);
		return targetSize;
	}
}
