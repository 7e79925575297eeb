/*
 * Plays sound effects through a pool of AudioSources and music through one looping source, on a
 * persistent singleton reached via sp. Awake builds the pool from AudioSourceCacheSize, so it must
 * run before any playSound call.
 */
using UnityEngine;

public class SfxPlayer : MonoBehaviour
{
    public static SfxPlayer sp;
    private float volume = 1f;

    public ShotBase straightDrive;
    public BallChar ballchar;

    public AudioSource[] aS;
    public AudioSource musicS;
    public int AudioSourceCacheSize;
    private int size;
    private int activeIndex = 0;

    void Awake()
    {
        // Only the first instance survives; later copies destroy themselves and their GameObject.
        if (sp != null)
        {
            if (sp != this)
            {
                Destroy(this);
                DestroyImmediate(this.gameObject);
                return;
            }
        }
        DontDestroyOnLoad(this);
        sp = this;
        aS = new AudioSource[AudioSourceCacheSize];
        size = aS.Length;
        for (int i = 0; i < size; i++)
        {
            aS[i] = gameObject.AddComponent<AudioSource>();
            aS[i].loop = false;
            aS[i].playOnAwake = false;
            aS[i].volume = 1;
        }
        musicS = gameObject.AddComponent<AudioSource>();
        musicS.loop = true;
        musicS.playOnAwake = false;
        musicS.volume = 1;
    }

    public void playSound(AudioClip ac)
    {
        if (ac == null)
        {
            return;
        }
        if (Prefences.p.IsSoundActive())
        {
            // The index advances before use and wraps to 0 once past size-2. With a cache of 4 the
            // order is 1, 2, 0, 1, 2, 0, and each new sound stops whatever its slot was playing.
            activeIndex++;
            if (activeIndex > size-2)
            {
                activeIndex = 0;
            }
            aS[activeIndex].Stop();
            aS[activeIndex].clip = ac;
            aS[activeIndex].volume = volume;
            aS[activeIndex].Play();
        }
    }
    public void playSound(AudioClip ac, float vol)
    {
        if (Prefences.p.IsSoundActive())
        {
            activeIndex++;
            if (activeIndex > size - 2)
            {
                activeIndex = 0;
            }
            aS[activeIndex].Stop();
            aS[activeIndex].clip = ac;
            aS[activeIndex].volume = volume;
            aS[activeIndex].Play();
        }
    }
    public void stopSound(AudioClip ac)
    {
        foreach (var item in aS)
        {
            // Matches by clip name, so every pooled source playing a clip of that name stops.
            if (item.clip!=null && item.clip.name == ac.name)
            {
                item.Stop();
            }
        }
    }
    public void stopAll()
    {
        foreach (var item in aS)
        {
            item.loop = false;
            item.Stop();
        }
    }
    public void playMusic(AudioClip ac)
    {
        // A new clip is ignored while music is playing; stopMusic must come first to switch
        // tracks.
        if (!musicS.isPlaying)
        {
            musicS.clip = ac;
            musicS.volume = 1;
            musicS.Play();
        }
    }
    public void stopMusic()
    {
        if (musicS.clip != null)
        {
            musicS.Stop();
        }
    }

    void Update()
    {
    }
}
