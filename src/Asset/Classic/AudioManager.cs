using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
	/*
	IMPORTANT DEVELOPER NOTES
	
	(1) Note that this is a singleton class.  Call Instance to make sure this object
	has been created.
	(2) Music (BGM) plays on one looping source; each sound effect gets its own source,
	removed when its clip is over.
	*/

	private AudioBank audioBank;
	private AudioSource bgmSource;
	private bool isBgmPaused = false;
	// a running fade or a queued clip that sees another id than its own is cancelled
	private int bgmFadeId = 0;
	private int bgmQueueId = 0;

	public AudioManager() {}

	private static AudioManager instance = null;
	public static AudioManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject();
				instance = go.AddComponent<AudioManager>();
				go.name = "singleton_audiomanager";
				DontDestroyOnLoad(go);
			}
			
			return instance;
		}
	}
	
	void Awake()
	{
		if (instance)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;

		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.playOnAwake = false;
		bgmSource.loop = true;
	}

	//	AUDIO BANK
	//--------------------------------------------
	// The game's clips: the AudioBank a scene holds (it keeps itself across loads), or a new one when there is none
	public AudioBank getAudioBank()
	{
		if (audioBank == null)
		{
			audioBank = (AudioBank)FindObjectOfType(typeof(AudioBank));
		}
		if (audioBank == null)
		{
			GameObject go = new GameObject("AudioBank");
			audioBank = go.AddComponent<AudioBank>();
			DontDestroyOnLoad(go);
		}
		return audioBank;
	}

	//	MUSIC
	//--------------------------------------------
	// Resume the current track, or replay it
	public void playBGM()
	{
		bgmFadeId++;
		bgmQueueId++;
		isBgmPaused = false;
		if (bgmSource.clip != null && !bgmSource.isPlaying)
		{
			bgmSource.Play();
		}
	}

	public void playBGM(AudioClip clip, float volume = 1f, bool loop = true)
	{
		bgmFadeId++;
		bgmQueueId++;
		isBgmPaused = false;
		bgmSource.Stop();
		bgmSource.clip = clip;
		bgmSource.volume = volume;
		bgmSource.loop = loop;
		if (clip != null)
		{
			bgmSource.Play();
		}
	}

	// Fade the music volume to "to" in "seconds" (the music stops at 0), then call onDone
	public void fadeOutBGM(float to, float seconds, System.Action onDone = null)
	{
		bgmFadeId++;
		bgmQueueId++;
		StartCoroutine(fadeBGM(bgmFadeId, to, seconds, onDone));
	}

	private IEnumerator fadeBGM(int requestId, float to, float seconds, System.Action onDone)
	{
		float from = bgmSource.volume;
		float elapsed = 0f;
		while (elapsed < seconds)
		{
			yield return null;
			if (requestId != bgmFadeId)
			{
				yield break;
			}
			elapsed += Time.deltaTime;
			bgmSource.volume = Mathf.Lerp(from, to, Mathf.Clamp01(elapsed / seconds));
		}
		bgmSource.volume = to;
		if (to <= 0f)
		{
			bgmSource.Stop();
			isBgmPaused = false;
		}
		if (onDone != null)
		{
			onDone();
		}
	}

	public void pauseBGM()
	{
		if (bgmSource.isPlaying)
		{
			bgmSource.Pause();
			isBgmPaused = true;
		}
	}

	public void resumeBGM()
	{
		if (isBgmPaused)
		{
			isBgmPaused = false;
			bgmSource.Play();
		}
	}

	public void stopBGM()
	{
		bgmFadeId++;
		bgmQueueId++;
		isBgmPaused = false;
		bgmSource.Stop();
	}

	// Play the menu music again after a delay (unless music is played, stopped or faded out before)
	public void queueBGMClip(float delaySec)
	{
		bgmQueueId++;
		StartCoroutine(playMenuBGMAfter(bgmQueueId, delaySec));
	}

	private IEnumerator playMenuBGMAfter(int requestId, float delaySec)
	{
		yield return new WaitForSeconds(delaySec);
		if (requestId == bgmQueueId && PlayerDataManager.Instance.getPlayerData().settingBGM)
		{
			playBGM(getAudioBank().bgmMenu, 0.8f, true);
		}
	}

	//	SOUND EFFECTS
	//--------------------------------------------
	// Play a sound effect once; returns its source (to Stop() it), or null when there is no clip or sound is off
	public static AudioSource playOneShot(AudioClip clip, float volume = 1f)
	{
		if (clip == null || !PlayerDataManager.Instance.getPlayerData().settingSFX)
		{
			return null;
		}
		return Instance.playSFX(clip, volume);
	}

	private AudioSource playSFX(AudioClip clip, float volume)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.loop = false;
		source.clip = clip;
		source.volume = volume;
		source.Play();
		StartCoroutine(removeSFX(source, clip.length));
		return source;
	}

	// Sound plays in real time, even while the game is paused
	private IEnumerator removeSFX(AudioSource source, float length)
	{
		float end = Time.realtimeSinceStartup + length;
		do
		{
			yield return null;
		}
		while (Time.realtimeSinceStartup < end);

		if (source != null)
		{
			Destroy(source);
		}
	}
}
