using UnityEngine;

/// <summary>
/// A music track that fades in to the music volume over fadeTime each time it is enabled. The
/// last one to wake is track1Fade, the game's music.
/// </summary>
public class JESoundClipFade : MonoBehaviour
{
	public static JESoundClipFade track1Fade;

	public AudioSource audioSource;
	public float fadeTime = 2.0f;
	float time;

	void Awake()
	{
		track1Fade = this;
	}

	void OnEnable()
	{
		time = 0.0f;
		audioSource.volume = 0.0f;
		if (!audioSource.isPlaying)
			audioSource.Play();
	}

	void Update()
	{
		time += Time.deltaTime;
		audioSource.volume = Mathf.Lerp(0.0f, NGUITools.musicVolume, fadeTime > 0.0f ? time / fadeTime : 1.0f);
	}
}
