using UnityEngine;

public class JECutsceneWithTimeout : MonoBehaviour
{
	public OnTriggerInteraction onStart;
	public OnTriggerInteraction onComplete;
	public float duration = 10.0f;
	float timeLeft = 0;

	// Use this for initialization
	void Start () 
	{
		timeLeft = duration;
		if(onStart != null)
			onStart.OnTrigger(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The check runs before the decrement, so completion fires on the first frame after the
		// time runs out; with zero or negative duration it fires on the first Update.
		if(timeLeft <= 0)
		{
			if(onComplete != null)
				onComplete.OnTrigger(false);
			
			this.enabled = false;
		}
		timeLeft -= Time.deltaTime;
	}
}
