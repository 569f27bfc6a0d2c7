/*
 * Runs a sequence of JEWave objects. Enabling the manager restarts at wave 0 and fires that wave's
 * activated trigger. Every half second Update checks the level goals, then the level and current
 * wave fail conditions, then the current wave's goals, moving to the next wave when those are met.
 * onWavesComplete fires in the frame the index passes the last wave. WaveGoalBehaviour is the
 * resettable base that each goal or fail condition implements through IsComplete.
 */
using UnityEngine;
using Assets.Scripts.System.Common;

public class JEWaveManager : MonoBehaviour {
	public UILabel waveLabel;
	public string[] waveText;

	public OnTriggerInteraction waveChanged;
	public OnTriggerInteraction onWavesComplete;
	public WaveGoalBehaviour[] goalScenarios;
	public OnTriggerInteraction onGoalsAchieved;
	public WaveGoalBehaviour[] failScenarios;
	public OnTriggerInteraction onFailed;
	public JEWave[] wave;
	
	private int cWave = 0;
	private float cTime = 0;
	
	// Use this for initialization
	void Start () {
	}
	
	void OnEnable() {
		cWave = 0;
		SetCurrentWave();
	}
	
	void OnDisable() {
		if (waveLabel != null) {
			waveLabel.enabled = false;
		}
	}
	
	void SetWaveText() {
		if (waveLabel != null && waveText != null && cWave < waveText.Length) {
			waveLabel.enabled = true;
			waveLabel.text = waveText[cWave];	
		}
	}
	
	void SetCurrentWave() {				
		if (wave == null) {
			return;
		}
		
		if (cWave < wave.Length) {
			wave[cWave].activated.Trigger();
			
			SetWaveText();
		}
	}

	/// <summary>
	/// True when no non-null goal reports complete, so null entries count as failed; null or empty
	/// input returns trueOnEmpty.
	/// </summary>
	public static bool AllFailed(WaveGoalBehaviour[] goals, bool trueOnEmpty = false) {
        if (goals == null || goals.Length == 0) return trueOnEmpty;

		bool allFail = true;
		
		for (int i = 0; i < goals.Length; i++) {
			if (goals[i] != null && goals[i].IsComplete) {
				allFail = false;
			}
		}

        return allFail;
	}

	/// <summary>
	/// By default every non-null goal must be complete, and null entries are skipped, so an array
	/// of only nulls returns true. With useOr the first complete goal returns true. Null or empty
	/// input returns trueOnEmpty, which defaults to false, so a wave with no goals never completes
	/// here.
	/// </summary>
	public static bool AllComplete(WaveGoalBehaviour[] goals, bool trueOnEmpty = false, bool useOr = false) {
        if (goals == null || goals.Length == 0) return trueOnEmpty;

		bool allComplete = true;
		
		for (int i = 0; i < goals.Length; i++) {
			if (goals[i] != null) {
				if (!goals[i].IsComplete) {
					allComplete = false;
				} else if (useOr) {
					return true;
				}
			}
		}

        return allComplete;
	}

	// Update is called once per frame
	void Update () {
        if (cWave >= wave.Length) return;
		
		cTime+= Time.deltaTime;
		
		// Checks run about twice a second in scaled time.
		if (cTime > 0.5f) {
			cTime = 0;
			if (AllComplete(goalScenarios)) {
			
				
				onGoalsAchieved.Trigger();
				enabled = false;
				
			}
			// Failure works as an OR: one met fail condition, level-wide or wave-wide, fails the
			// level, unless its goals were achieved in this same check.
			else if (AllComplete(failScenarios,false,true) || AllComplete(wave[cWave].failScenarios,false,true)) {
				onFailed.Trigger();
				enabled = false;
			}
			
			// Wave goals are checked on their own, whether or not the branch above fired.
			if (AllComplete(wave[cWave].goalScenarios)) {
				wave[cWave].completed.Trigger();
				wave[cWave].enabled = false;
				
				cWave++;
				
				// SetCurrentWave ignores an index past the end, so finishing the last wave starts
				// nothing new.
				SetCurrentWave();
			}
		}
		
		if (cWave >= wave.Length) {
			onWavesComplete.Trigger();
		}
	}
	
	/// <summary>
	/// Reset is redeclared abstract over JERecyclePool.JEResetableMonoObject, so each concrete goal
	/// must implement it along with IsComplete.
	/// </summary>
	public abstract class WaveGoalBehaviour : JERecyclePool.JEResetableMonoObject {
		public abstract bool IsComplete { get; }

		public override abstract void Reset ();
	}
}
