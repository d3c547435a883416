// Stands in for UnityEngine.ParticleSystem (Shuriken): nothing is emitted.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}
}
