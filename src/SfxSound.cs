/*
 * Plays one-shot effects through a pool of AudioSources added in Awake. playSound reuses the next
 * pooled source and does nothing while sound is disabled. stopSound stops pooled sources by clip
 * name, and stopAll stops every pooled source.
 */
using UnityEngine;

public class SfxSound : MonoBehaviour {
	private float volume = 1;

	public static SfxSound sp;


	public ShotBase straightDrive;
	public BallChar ballchar;
	public AudioClip commFour;
	public AudioClip commSix;
	public AudioClip commOut;
	public AudioClip commGoneRunOut;
	public AudioClip commCatch;
	public AudioClip commBowled;

	public AudioClip BatHit;
	public AudioClip BodyHit;
	public AudioClip Missed;
	public AudioClip commPowerFulMagnitudeHitCouldBeSixOrFour;
	public AudioClip commNoBallSignal;
	public AudioClip commWide;
	public AudioClip commFirstWalkin;
	public AudioClip FielderCatch;
	public AudioClip commGoodBall;
	public AudioClip commBouncer;
	public AudioClip commGoodShot;
	public AudioClip commGoodPlacement;
	public AudioClip commClassyShot;
	public AudioClip commNicelyPlayed;
	public AudioClip commControlledShot;
	public AudioClip commEdged;
	public AudioClip commHalfCentury;
	public AudioClip commCentury;
	public AudioClip commPowerShot;
	public AudioClip commStraightDrive;
	public AudioClip commWhatAShot;
	public AudioClip commSavedCloseRunOut;

	public AudioClip step1;
	public AudioClip step2;
	public AudioClip step3;


	public AudioClip welcomeAndReport;
	public AudioClip teamWalkin;
	public AudioSource[] aS;

	public int AudioSourceCacheSize;

	void Awake()
	{
		if (sp != null)
		{
			if (sp != this)
			{
				Destroy(this);
				DestroyImmediate(gameObject);
			}
			return;
		}
		DontDestroyOnLoad(this);
		sp = this;


		// AudioSourceCacheSize must be set before Awake runs, and at least 1, because playSound
		// indexes this array.
		aS = new AudioSource[AudioSourceCacheSize];
		size = aS.Length;
		for (int i = 0; i < size; i++) {
			aS [i] = gameObject.AddComponent<AudioSource> ();
			aS [i].loop = false;
			aS [i].playOnAwake = false;
			aS [i].volume = 1;
		}
	}

	int size;
	int activeIndex;
	public void playSound(AudioClip ac)
	{
		if (ac == null) {
			return;
		}
		if (Prefences.p.IsSoundActive ()) {
			// The index advances before use. With size 5 it runs 1, 2, 3, 0, 1.
			if (++activeIndex > size - 2) {
				activeIndex = 0;
			}
			// Stopping first cuts off the oldest sound on that source so it can take the new clip.
			aS [activeIndex].Stop ();

			aS [activeIndex].clip = ac;
			aS [activeIndex].volume = volume;
			aS [activeIndex].Play ();
		}
	}

	public void playSound(AudioClip ac,float vol) {
		if (Prefences.p.IsSoundActive ()) {
			if (++activeIndex > size - 2) {
				activeIndex = 0;
			}
			aS [activeIndex].Stop ();
					
			aS [activeIndex].clip = ac;
			aS [activeIndex].volume = vol;
			aS [activeIndex].Play ();
		}
	}

	public void stopSound(AudioClip ac)
	{
		foreach (AudioSource src in aS) {
			// Matches by name, so any clip sharing ac's name is stopped. ac must not be null.
			if (src.clip != null && src.clip.name == ac.name) {
				src.Stop ();
			}
		}
	}
	public void stopAll()
	{
		foreach (AudioSource src in aS) {
				src.loop = false;
				src.Stop ();
		}
	}

	void Update(){
	}
}
