/*
 * Keeps one persistent audio player that loads every AudioClip under Resources/Sounds into a
 * name-keyed dictionary and plays clips by name. One-shot effects and the looping ambient clip
 * share the AudioSource on this object. Looping effects use a second source added at Start.
 * Background music plays on the AudioSource of the scene object named Camera. Player options from
 * OptionManager are applied as mutes when these sources are set up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
    private static volatile SoundManager instance;
    private Dictionary<string, AudioClip> soundLocalRes = new Dictionary<string, AudioClip>();
    private AudioSource bgmsrc;
    private AudioSource loopsrc;

    int m_EffectSoundCounter;

	private enum Fade { In, Out };

	
	/// <summary>
	/// When no SoundManager exists, the Resources prefab is instantiated and a component is added
	/// to it. Awake runs during AddComponent, so the clips are loaded before the instance is
	/// returned.
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
				if (instance == null)
				{
					Object prefab = Resources.Load("Prefab/SoundManager");
					GameObject container = (GameObject)Instantiate(prefab);
					instance = container.AddComponent(typeof(SoundManager)) as SoundManager;
				    
					// Spatial blend 0 plays the shared source as 2D, so its volume does not depend
					// on distance from the listener.
					container.GetComponent<AudioSource>().spatialBlend = 0.0f;


				}
			}

			return instance;
		}
	}

    // Use this for initialization
    void Start ()
    {
	    DontDestroyOnLoad(this);
        // loopsrc exists only after Start, so looping effects, StopLoopEffect and the SFX mute
        // need Start to have run.
        loopsrc = gameObject.AddComponent<AudioSource>();
        ApplySFXOption();
    }	

	void Awake()
	{
		LoadSounds();
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

    /// <summary>
    /// Loads at most once per instance; a non-empty dictionary means the clips are already in. Two
    /// clips with the same name make Dictionary.Add throw.
    /// </summary>
    public void LoadSounds ()
    {
	    if (soundLocalRes.Count > 0)
	    {
		    Debug.Log("Sound source is already loaded");
		    return;
	    }

	    Object[] sounds = Resources.LoadAll("Sounds", typeof(AudioClip));


	    foreach(Object sound in sounds)
	    {
			soundLocalRes.Add(sound.name, (AudioClip)sound);
	    }
    }

	public void Play_Effect_Sound(string name, bool bLoop = false, float scale = 0.65f)
	{
        if (soundLocalRes.Count == 0)
            return;

        // An unknown name throws KeyNotFoundException here, before the null check, so callers must
        // pass a clip name that exists under Resources/Sounds.
        AudioClip clip = soundLocalRes[name];
		if (clip != null)
		{
            if (bLoop)
            {
                loopsrc.clip = clip;
                loopsrc.volume = scale;
                loopsrc.loop = true;
                loopsrc.Play();
            }
            else
            {
			    // Setting volume on the shared source also changes the volume of any ambient clip
			    // playing on it.
			    GetComponent<AudioSource>().volume = scale;
			    GetComponent<AudioSource>().PlayOneShot(clip);
            }
		}
		else
		{
			Debug.Log("Sound source is NULL!!!");
		}
	}

    public void StopLoopEffect ()
    {
        loopsrc.Stop();
    }


    public void PlayAmbient(string name, float scale = 0.35f)
    {
        if (soundLocalRes.Count == 0)
            return;
        AudioClip clip = soundLocalRes[name];

        if (clip != null)
        {
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().volume = scale;
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            Debug.Log("Sound source is NULL!!!");
        }
    }

	public void StopAmbient()
	{
		GetComponent<AudioSource>().Stop();
	}

    public void StopAmbient(string name)
    {
        AudioClip clip = soundLocalRes[name];
        if(clip)
        {
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Stop();
        }
    }

    public void PlayBGM(string name, float volumeScale = 0.35f)
    {
        AudioClip clip = soundLocalRes[name];

        if (clip)
        {
            // The music source is looked up by name on every call and kept in bgmsrc. StopBGM,
            // OffBGM and OnBGM use it, so they need PlayBGM to have run first. ApplyBGMOption runs
            // after Play, so a disabled music option mutes it at once.
            bgmsrc = GameObject.Find("Camera").GetComponent<AudioSource>();
            bgmsrc.clip = clip;
            bgmsrc.volume = volumeScale;
            bgmsrc.loop = true;
            bgmsrc.spatialBlend = 0.0f;
            bgmsrc.Play();
            ApplyBGMOption();
        }
    }

    public void StopBGM()
    {
        bgmsrc.Stop();
    }

    public void FadeIn(float time)
    {
        StartCoroutine(FadeAudio(time, Fade.In));
    }

    public void FadeOut(float time)
    {
        StartCoroutine(FadeAudio(time, Fade.Out));
    }

    /// <summary>
    /// Moves the shared source's volume from 0 to 1 or from 1 to 0, ignoring any earlier volume
    /// scale. i grows by deltaTime/timer each frame, so with timer 2 at 60 frames per second it
    /// takes about 120 frames. The last step may pass 1, and Lerp clamps it to the end value.
    /// </summary>
    IEnumerator FadeAudio(float timer, Fade fadeType)
    {
        float start = fadeType == Fade.In ? 0.0f : 1.0f;
        float end = fadeType == Fade.In ? 1.0f : 0.0f;
        float i = 0.0f;
        float step = 1.0f / timer;

        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            GetComponent<AudioSource>().volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }

    public void OffBGM()
    {
        bgmsrc.mute = true;
    }


    public void OnBGM()
    {
        bgmsrc.mute = false;
    }

    public void OnSFX()
    {
        GetComponent<AudioSource>().mute = false;
        loopsrc.mute = false;

    }

    public void OffSFX()
    {
        GetComponent<AudioSource>().mute = true;
        loopsrc.mute = true;
    }

    public void ApplyBGMOption()
    {
        // An option value of 0 means music off; nothing happens when OptionManager.Instance is
        // missing.
        if (OptionManager.Instance && OptionManager.Instance.GetBGMOption() == 0)
        {
            Instance.OffBGM();
        }
    }

    public void ApplySFXOption()
    {
        if (OptionManager.Instance && OptionManager.Instance.GetSFXOption() == 0)
        {
            Instance.OffSFX();
        }
    }
}
