using UnityEngine;

/// <summary>
/// A timer counted by its owner each frame: CheckAndUpdate tells whether the time had passed
/// before this frame (and keeps telling so until Reset), otherwise it counts the frame's time, so
/// the frame that reaches the time still sees Factor 1 before the timer tells it has passed; a
/// disabled timer never does.
/// </summary>
[System.Serializable]
public class JETimer
{
	public float time = 1.0f;
	public bool enabled = true;
	float elapsed;

	public JETimer()
	{
	}

	public JETimer(float time)
	{
		this.time = time;
	}

	public bool CheckAndUpdate()
	{
		if (!enabled)
			return false;
		if (elapsed >= time)
			return true;
		elapsed += Time.deltaTime;
		return false;
	}

	public void Reset()
	{
		elapsed = 0.0f;
	}

	public void Disable()
	{
		enabled = false;
	}

	/// <summary>How far the timer has run, from 0 to 1.</summary>
	public float Factor
	{
		get { return time > 0.0f ? Mathf.Clamp01(elapsed / time) : 1.0f; }
	}
}
