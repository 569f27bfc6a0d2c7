using UnityEngine;

/// <summary>
/// The award of a challenge: enabled when the challenge is completed, it fires onAwarded.
/// </summary>
public class JEAwards : MonoBehaviour
{
	public OnTriggerInteraction onAwarded;

	void OnEnable()
	{
		onAwarded.Trigger();
	}
}
