using UnityEngine;

/// <summary>
/// A countdown on the HUD: Reset starts it from time, the label shows the whole seconds left,
/// and onTimeOut fires when it runs out.
/// </summary>
public class SniperHUDTimer : MonoBehaviour
{
	public float time = 10.0f;
	public UILabel label;
	public OnTriggerInteraction onTimeOut;
	float left = -1.0f;

	public void Reset()
	{
		left = time;
	}

	void Update()
	{
		if (left < 0.0f)
			return;
		left -= Time.deltaTime;
		if (label != null)
			label.text = Mathf.CeilToInt(Mathf.Max(left, 0.0f)).ToString();
		if (left < 0.0f)
			onTimeOut.Trigger();
	}
}
