using UnityEngine;

/// <summary>
/// A timer counted by its owner each frame: CheckAndUpdate counts the frame's time and tells
/// whether the time has passed (and keeps telling so until Reset); a disabled timer never does.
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
		elapsed += Time.deltaTime;
		return elapsed >= time;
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
