using UnityEngine;

/// <summary>
/// Asks the player to rate the game: set TriggerRateNextMenu and the next menu with a JEAppRate
/// fires its onRate trigger, once.
/// </summary>
public class JEAppRate : MonoBehaviour
{
	public static bool TriggerRateNextMenu = false;

	public OnTriggerInteraction onRate;

	void Start()
	{
		if (!TriggerRateNextMenu)
			return;
		TriggerRateNextMenu = false;
		onRate.Trigger();
	}
}
