// Stands in for UnityEngine's legacy Animation: nothing is animated; it records which state plays.
namespace UnityEngine
{
	public enum WrapMode
	{
		Loop = 2
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;

		string playing;

		public bool IsPlaying(string name) { return playing == name; }

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}
	}
}
