// Stand-in for NGUI's NGUITools: the sound and music volumes (saved in PlayerPrefs), PlaySound,
// which plays a clip on a shared audio source at the sound volume, and AddChild.
using UnityEngine;

public static class NGUITools
{
	static AudioSource source;

	public static float soundVolume
	{
		get { return PlayerPrefs.GetFloat("Sound", 1f); }
		set { PlayerPrefs.SetFloat("Sound", value); }
	}

	public static float musicVolume
	{
		get { return PlayerPrefs.GetFloat("Music", 1f); }
		set { PlayerPrefs.SetFloat("Music", value); }
	}

	/// <summary>A copy of the prefab as a child of parent, placed at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = Object.Instantiate(prefab);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.layer = parent.layer;
		return go;
	}

	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f); }

	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		volume *= soundVolume;
		if (clip == null || volume <= 0.01f) return null;
		if (source == null) source = new GameObject("NGUI Sound").AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		return source;
	}
}
