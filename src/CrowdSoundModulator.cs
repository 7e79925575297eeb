/*
 * Drives crowd ambience from one enthusiasm value that mixes the background, foreground and chirp
 * sources. Callers set a target and a time with SetEnthusiasmTo. Update eases enthusiasm toward
 * that target each frame and passes it to setVolume, which maps it onto volume bands. With sound
 * off, Awake mutes and stops the sources.
 */
using UnityEngine;

public class CrowdSoundModulator : MonoBehaviour {
	public static CrowdSoundModulator csm;

	public AudioSource crowdAudioSource;

	public AudioSource bgSound;

	public AudioSource foreGroundSound;

	public AudioSource chirp;

	float lowestBG = 0.2f;

	float highestBG = 0.5f;

	float lowestFore = 0.3f;

	float HighestFore = 0.75f;

	public float enthusiasm;

	public float enthusiasmTarget;

	float inTime;

	public float maxVolume;

	public float maxVolumeTarget;

	public float minCrowdSound;

	void Awake()
	{
		if (csm != null)
		{
			if (csm != this)
			{
				Destroy(this);
				DestroyImmediate(gameObject);
			}
		}
		else
		{
			DontDestroyOnLoad(this);
			csm = this;
			crowdAudioSource = GetComponent<AudioSource> ();

		if (Prefences.p.IsSoundActive()) {
			bgSound.Play ();
			chirp.Play ();
			foreGroundSound.Play ();
			SetEnthusiasmTo (0.01f, 0.01f);
			setVolume (0.01f);
		} else {
									bgSound.volume = 0;
									bgSound.Stop ();
									chirp.volume = 0;
									chirp.Stop ();
									foreGroundSound.volume = 0;
									foreGroundSound.Stop ();
		}
	
	}
	}
		
	public void Update()
	{
		// The value is treated as settled within 0.001 of the target, and then nothing changes.
		if (!(enthusiasm> enthusiasmTarget - 0.001f && enthusiasm< enthusiasmTarget + 0.001f)) {
			// The factor grows as inTime runs down. Example: inTime 0.3 and a frame of 0.02 give
			// 0.05, so 0 moves to 0.02 toward 0.4. Once inTime+0.1 falls to the frame time or
			// below, the factor is 1 and enthusiasm lands on the target.
			enthusiasm = Mathf.Lerp (enthusiasm, enthusiasmTarget, Mathf.Clamp01 (Time.deltaTime / (inTime + 0.1f)));
			inTime -= Time.deltaTime;
			setVolume (enthusiasm);
		}
	}
		public void SetEnthusiasmTo(float val,float inTime){
		enthusiasmTarget = val;
		this.inTime = inTime;
		}

	public void setVolume(float enthu) {
		bgSound.volume = Mathf.Lerp (lowestBG, highestBG, enthu);
		foreGroundSound.volume = Mathf.Lerp (lowestFore, HighestFore, enthu);

		// Scaled by 1.5 before choosing a band. Example: enthusiasm 0.3 becomes 0.45, which falls
		// in the 0.4 to 0.5 band and gives a foreground volume of 0.35 with the others silent.
		enthu *= 1.5f;
		if (enthu < 0.05f) {
			bgSound.volume = Mathf.Lerp (0, 0.04f, enthu / (0.05f));
			foreGroundSound.volume = 0;
			chirp.volume = 0;
		} else 		if (enthu < 0.2f) {
			bgSound.volume = Mathf.Lerp (0.04f, 0.15f, Mathf.InverseLerp (0.05f, 0.2f, enthu));
			foreGroundSound.volume = 0;
			chirp.volume = Mathf.Lerp (0.0f, 0.25f, Mathf.InverseLerp (0.05f, 0.2f, enthu));
		}  else 		if (enthu < 0.3f) {
			bgSound.volume = Mathf.Lerp (0.15f, 0.31f, Mathf.InverseLerp (0.2f, 0.3f, enthu));
			foreGroundSound.volume = Mathf.Lerp (0, 0.1f, Mathf.InverseLerp (0.2f, 0.3f, enthu));
			chirp.volume = Mathf.Lerp (0.25f, 0.1f, Mathf.InverseLerp (0.2f, 0.3f, enthu));

		} else 		if (enthu < 0.4f) {
			bgSound.volume = 0;
			foreGroundSound.volume = 0.2f;
			chirp.volume = Mathf.Lerp (0.1f, 0, Mathf.InverseLerp (0.3f, 0.4f, enthu));

		} else 		if (enthu < 0.5f) {
			bgSound.volume = 0f;
			foreGroundSound.volume = Mathf.Lerp (0.2f, 0.5f, Mathf.InverseLerp (0.4f, 0.5f, enthu));
			chirp.volume = 0;
		} else 		if (enthu < 0.6f) {
			bgSound.volume = Mathf.Lerp (0f, 0.1f, Mathf.InverseLerp (0.5f, 0.6f, enthu));
			foreGroundSound.volume = Mathf.Lerp (0.3f, 0.4f, Mathf.InverseLerp (0.3f, 0.4f, enthu));
			chirp.volume = 0;

		} else {
			bgSound.volume = 0.1f;
			foreGroundSound.volume = 0.3f;
			chirp.volume = 0;

		}
	}
}
