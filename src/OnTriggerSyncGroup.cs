/*
 * Runs queued trigger actions one at a time, in the order they were enqueued, starting the next
 * only when the previous trigger is no longer running.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnTriggerSyncGroup : MonoBehaviour {
	public enum TriggerType
	{
		Trigger,
		Reset,
		InstantReset
	}
	OnTriggerInteraction current;
	List<TriggerWithAction> enqueuedTrigger = new List<TriggerWithAction>();
	public class TriggerWithAction
	{
		public OnTriggerInteraction trigger;
		public TriggerType type;

		public TriggerWithAction(TriggerType tt, OnTriggerInteraction trigger)
		{
			type = tt;
			this.trigger = trigger;
		}
	}
	public void Enqueue(TriggerType tType, OnTriggerInteraction trigger) {
		enqueuedTrigger.Add(new TriggerWithAction(tType,trigger));
	}
	public void ExecuteNext() {
		if (enqueuedTrigger.Count != 0) {
			// At most one action starts per call; the head stays queued while the current trigger
			// still runs.
			if (current == null || !current.IsRunning) {
				current = enqueuedTrigger[0].trigger;

				switch (enqueuedTrigger[0].type)
				{
				case TriggerType.Trigger:
					current.OnTrigger(true);
					break;
				case TriggerType.Reset:
					current.ResetGroup();
					break;
				case TriggerType.InstantReset:
					current.ResetInstant(true);
					break;
				}
				// Removed after dispatch, so the list holds only actions not yet started.
				enqueuedTrigger.RemoveAt(0);
			}
		}
	}
	void Update() {
		ExecuteNext();	
	}
}
