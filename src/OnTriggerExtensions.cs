/// <summary>
/// Fires a trigger that may be missing: a null (or destroyed) trigger is skipped.
/// </summary>
public static class OnTriggerExtensions
{
	public static void Trigger(this OnTriggerInteraction trigger)
	{
		if (trigger != null)
			trigger.OnTrigger(false);
	}
}
