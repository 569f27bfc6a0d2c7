/*
 * Wraps one clip's playback, either through an assigned AudioSource or one obtained from
 * NGUITools.PlaySound. Objects marked disableOnComplete switch themselves off once playback stops.
 */
using UnityEngine;

public class JESoundClip : MonoBehaviour {

	public AudioClip clip;
	public AudioSource audioSource;
	
	public bool playOnAwake;
	
	[HideInInspector] public bool disableOnComplete;
	
	bool hasBeenPlayed = false;
	
	public void OnEnable()
	{
		hasBeenPlayed = false;
		
		if(playOnAwake)
			InternalPlayClip();
	}
	
	public void InternalPlayClip()
	{
		if(disableOnComplete)
			gameObject.SetActive(true);
		
		if(audioSource == null)
		{
			// The returned source is kept, so later plays reuse it.
			audioSource = NGUITools.PlaySound(clip);	
		}else{
			audioSource.volume = NGUITools.soundVolume;
			audioSource.Play();
		}
		
		hasBeenPlayed = true;
	}
		
	public bool Playing{
		get{
			return audioSource.isPlaying;
		}
	}
	
	public void StopClip()
	{
		audioSource.Stop();
	}
	
	void Update()
	{
		if(disableOnComplete && hasBeenPlayed && !Playing)
		{
			gameObject.SetActive(false);
		}
	}
	
	public void UpdateClip(float volume)
	{
		// Scales by the music volume; for example, 0.5 with musicVolume 0.35 gives 0.175.
		audioSource.volume = volume * NGUITools.musicVolume;
	}
}

public static class ExtensionJESoundClip
{
	public static void PlayClip(this JESoundClip soundClip)
	{
		// As an extension method, this can be called on a null reference without throwing.
		if(soundClip == null) return;
		
		soundClip.InternalPlayClip();
	}
}
