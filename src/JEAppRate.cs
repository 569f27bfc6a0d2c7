using Assets.Scripts.System.Security;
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

	/// <summary>The save section: whether the next menu asks.</summary>
	public static int Serialize(byte[] data, int startPos)
	{
		return JEDataSerialization.Serialize(data, startPos, TriggerRateNextMenu);
	}

	public static int Deserialize(byte[] data, int startPos)
	{
		TriggerRateNextMenu = JEDataSerialization.DeserializeBool(data, ref startPos);
		return startPos;
	}
}
