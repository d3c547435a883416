// Stands in for UnityEngine's legacy Animation: nothing is animated; it records which state plays (until Stop).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float normalizedTime;
		public WrapMode wrapMode;
		public bool enabled;

		public float length { get { return 0f; } }
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;

		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					state = new AnimationState { name = name, wrapMode = wrapMode };
					states[name] = state;
				}
				return state;
			}
		}

		public bool isPlaying { get { return playing != null; } }

		public bool IsPlaying(string name) { return playing == name; }

		public bool Play() { return Play(""); }

		public bool Play(string animation)
		{
			Stop();
			AnimationState state = this[animation];
			state.enabled = true;
			state.time = 0f;
			state.normalizedTime = 0f;
			playing = animation;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		public void Stop()
		{
			if (playing != null) this[playing].enabled = false;
			playing = null;
		}
	}
}
