// Stands in for UnityEngine's audio: AudioClip (a blank placeholder) and AudioSource (records what it plays; no sound).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip() { }

		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;

		bool playing;

		public bool isPlaying { get { return playing; } }

		void Awake() { if (playOnAwake && clip != null) Play(); }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}
}
