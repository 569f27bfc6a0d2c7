using System.Collections.Generic;

/// <summary>
/// The menu history. Each step is a trigger that shows a screen: stepping on switches the current
/// screen off and the new one on; Back switches the current one off and the one before on again.
/// </summary>
public static class JEGUIButtonManager
{
	static List<OnTriggerInteraction> steps = new List<OnTriggerInteraction>();

	/// <summary>Fires the step; when record is set it becomes the current step of the history.</summary>
	public static void Step(OnTriggerInteraction step, bool record)
	{
		steps.RemoveAll(s => s == null);
		if (record)
		{
			if (steps.Count > 0)
				steps[steps.Count - 1].ResetTrigger();
			steps.Add(step);
		}
		step.Trigger();
	}

	public static bool Last(OnTriggerInteraction step)
	{
		steps.RemoveAll(s => s == null);
		return steps.Count > 0 && steps[steps.Count - 1] == step;
	}

	public static void Back()
	{
		steps.RemoveAll(s => s == null);
		if (steps.Count == 0)
			return;
		steps[steps.Count - 1].ResetTrigger();
		steps.RemoveAt(steps.Count - 1);
		if (steps.Count > 0)
			steps[steps.Count - 1].Trigger();
	}
}
