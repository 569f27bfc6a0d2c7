// Stand-ins for UnityEngine.AudioClip and AudioSource: a clip has a length and a source is playing
// until its clip's length has passed in real time (or always, when looping); nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		float endsAt = -1f;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public bool isPlaying
		{
			get { return endsAt >= 0f && (loop || Time.unscaledTime < endsAt); }
		}

		public void Play()
		{
			if (clip != null) endsAt = Time.unscaledTime + clip.length;
		}

		public void Stop() { endsAt = -1f; }
	}
}
