using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's trigger. Fired, it switches on what it activates (a GameObject is shown, another
/// trigger is fired, a behaviour is enabled), after its delay if it has one; reset, it switches
/// them off again. A trigger in a sync group waits its turn there: the group fires or resets it
/// when the one before no longer runs.
/// </summary>
public class OnTriggerInteraction : MonoBehaviour
{
	public Object[] activate = new Object[0];
	public float delay = 0.0f;
	public OnTriggerSyncGroup syncGroup;
	/// <summary>The actions in the world (a throw, say) that fire this trigger.</summary>
	public List<Globals.AffectingAction> actionTrigger = new List<Globals.AffectingAction>();

	/// <summary>True from the moment it is fired until what it activates is switched on.</summary>
	public bool IsRunning
	{
		get { return IsInvoking("Activate"); }
	}

	/// <summary>Fires the trigger; unless now is set, a trigger in a sync group is queued there.</summary>
	public void OnTrigger(bool now)
	{
		if (!now && syncGroup != null)
		{
			syncGroup.Enqueue(OnTriggerSyncGroup.TriggerType.Trigger, this);
			return;
		}
		CancelInvoke("Activate");
		if (delay > 0.0f)
			Invoke("Activate", delay);
		else
			Activate();
	}

	void Activate()
	{
		foreach (Object target in activate)
		{
			if (target is GameObject)
				((GameObject)target).SetActive(true);
			else if (target is OnTriggerInteraction)
				((OnTriggerInteraction)target).OnTrigger(false);
			else if (target is Behaviour)
				((Behaviour)target).enabled = true;
		}
	}

	/// <summary>Switches off what it activated, resetting the triggers among them in turn.</summary>
	public void ResetTrigger()
	{
		if (syncGroup != null)
			syncGroup.Enqueue(OnTriggerSyncGroup.TriggerType.Reset, this);
		else
			ResetGroup();
	}

	public void ResetTriggerInstant()
	{
		if (syncGroup != null)
			syncGroup.Enqueue(OnTriggerSyncGroup.TriggerType.InstantReset, this);
		else
			ResetInstant(true);
	}

	/// <summary>Switches off what it activated; the triggers among them reset through their groups.</summary>
	public void ResetGroup()
	{
		Deactivate(false);
	}

	/// <summary>
	/// Switches off what it activated at once, and the triggers among them too; unless now is set,
	/// a trigger in a sync group is queued there.
	/// </summary>
	public void ResetInstant(bool now)
	{
		if (!now && syncGroup != null)
		{
			syncGroup.Enqueue(OnTriggerSyncGroup.TriggerType.InstantReset, this);
			return;
		}
		Deactivate(true);
	}

	void Deactivate(bool instant)
	{
		CancelInvoke("Activate");
		foreach (Object target in activate)
		{
			if (target is GameObject)
				((GameObject)target).SetActive(false);
			else if (target is OnTriggerInteraction && instant)
				((OnTriggerInteraction)target).ResetInstant(true);
			else if (target is OnTriggerInteraction)
				((OnTriggerInteraction)target).ResetTrigger();
			else if (target is Behaviour)
				((Behaviour)target).enabled = false;
		}
	}
}
