/*
 * Runs a chain of timed steps once a condition is reached. ConditionReached starts the countdown,
 * and repeated TimerCompleted calls advance the elapsed time, firing each step's object and clip
 * once its cumulative threshold passes. ConditionNotReached stops the countdown, zeroes the time
 * and re-arms every step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SniperHUDTargetsCompletionDuration : MonoBehaviour
{
	[Serializable]
	public class TimerInstance
	{
		public JESoundClip clip;

		public GameObject activate;

		public float duration;

		[HideInInspector]
		public bool happened;
	}

	private SniperHUDTargets connected;

	public OnTriggerInteraction conditionReached;

	public OnTriggerInteraction conditionNotReached;

	public List<TimerInstance> timerSteps = new List<TimerInstance>();

	private bool countdownActive;

	private float cTime;

	public void Connect(SniperHUDTargets owner)
	{
		connected = owner;
	}

	public void ConditionReached()
	{
		countdownActive = true;
		conditionReached.Trigger();
	}

	public void ConditionNotReached()
	{
		countdownActive = false;
		cTime = 0f;
		foreach (TimerInstance timerStep in timerSteps)
		{
			timerStep.happened = false;
		}
		conditionNotReached.Trigger();
	}

	public bool TimerCompleted()
	{
		if (!countdownActive)
		{
			return false;
		}
		float durationSum = 0f;
		bool allHappened = true;
		foreach (TimerInstance timerStep in timerSteps)
		{
			durationSum += timerStep.duration;
			// Thresholds add up: with durations 2 and 3, the steps fire once elapsed time exceeds
			// 2 and then 5.
			if (!timerStep.happened && durationSum < cTime)
			{
				if (timerStep.activate != null)
				{
					timerStep.activate.SetActive(true);
				}
				if (timerStep.clip != null)
				{
					timerStep.clip.PlayClip();
				}
				timerStep.happened = true;
			}
			if (!timerStep.happened)
			{
				allHappened = false;
			}
		}
		// Time is added after the checks, so each call tests only time gathered by earlier calls.
		cTime += Time.deltaTime;
		// An empty step list returns true on the first active call.
		return allHappened;
	}
}
