// Stands in for UnityEngine.ParticleSystem (Shuriken): nothing is emitted; it records whether it plays.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
	}
}
