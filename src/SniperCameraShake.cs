using UnityEngine;

/// <summary>
/// Shakes the camera it sits on: after the delay, the camera is moved about its place for
/// duration seconds by up to strength times the scope's shakeAmount, then put back.
/// </summary>
public class SniperCameraShake : MonoBehaviour
{
	public float duration = 0.3f;

	float startAt = -1.0f;
	float strength;
	Vector3 offset;

	void Awake()
	{
		SniperScope.shake = this;
	}

	public void DoShake(float delay, float strength)
	{
		startAt = Time.time + delay;
		this.strength = strength * (SniperScope.instance != null ? SniperScope.instance.shakeAmount : 1.0f);
	}

	void LateUpdate()
	{
		transform.localPosition -= offset;
		offset = Vector3.zero;
		if (startAt < 0.0f || Time.time < startAt)
			return;
		if (Time.time >= startAt + duration)
		{
			startAt = -1.0f;
			return;
		}
		offset = Random.insideUnitCircle * strength * 0.1f;
		transform.localPosition += offset;
	}
}
