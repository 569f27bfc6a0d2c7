// Stand-in for UnityEngine.AnimationCurve and Keyframe: keys with tangents, evaluated by Hermite
// interpolation between them and clamped outside them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[System.Serializable]
	public class AnimationCurve
	{
		public List<Keyframe> keyList = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys) { keyList = keys.OrderBy(k => k.time).ToList(); }

		public Keyframe[] keys
		{
			get { return keyList.ToArray(); }
			set { keyList = value.OrderBy(k => k.time).ToList(); }
		}

		public int length { get { return keyList.Count; } }

		public float Evaluate(float time)
		{
			if (keyList.Count == 0) return 0f;
			// This stub has no wrap modes, so times outside the keys always give the end key's
			// value; Unity applies preWrapMode and postWrapMode, which clamp only by default.
			if (time <= keyList[0].time) return keyList[0].value;
			Keyframe last = keyList[keyList.Count - 1];
			if (time >= last.time) return last.value;
			int i = keyList.FindIndex(k => k.time > time);
			Keyframe k0 = keyList[i - 1], k1 = keyList[i];
			float dt = k1.time - k0.time, s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * k0.outTangent * dt
				+ (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * k1.inTangent * dt;
		}
	}
}
