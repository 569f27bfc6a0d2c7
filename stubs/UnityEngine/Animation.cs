// Stand-in for UnityEngine's legacy Animation: clips by name, each with a state whose time runs at
// its speed while it plays; Play and CrossFade make one clip the playing one. Nothing is posed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { return states.TryGetValue(name, out AnimationState state) ? state : null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = clip };
		}

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }

		public bool IsPlaying(string name) { return this[name] != null && this[name].enabled; }

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState other in states.Values) other.enabled = false;
			state.enabled = true;
			state.time = 0f;
			return true;
		}

		/// <summary>
		/// This stub ignores fadeLength: the clip starts at once from time zero and the others
		/// stop, where Unity fades them over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }

		public void Stop() { foreach (AnimationState state in states.Values) state.enabled = false; }

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				foreach (Animation animation in go.components.OfType<Animation>())
					if (animation.isActiveAndEnabled)
						foreach (AnimationState state in animation.states.Values.Where(s => s.enabled))
							state.time += dt * state.speed;
		}
	}
}
