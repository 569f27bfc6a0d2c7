/*
 * Describes one wave for JEWaveManager: its activated and completed triggers and its own goal and
 * fail conditions. On Start it pairs each spawn system with the countdown at the same index,
 * resets and disables the system and restarts its timer. It then gives the target generator at the
 * same index that system, the first SniperHUDTargets found as owner, and a target count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Assets.Scripts.Sniper;

public class JEWave : MonoBehaviour {
	public SpawnSystem[] triggerSpawnSystems;
	public float[] countdowns;
	public int[] nbrToSpawn;

	public OnTriggerInteraction activated;
	public OnTriggerInteraction completed;
	public JEWaveManager.WaveGoalBehaviour[] goalScenarios;
	public JEWaveManager.WaveGoalBehaviour[] failScenarios;
	
	[Serializable]
	public class spawnGroup {
		public SpawnSystem system;
		public List<SpawnSystem.SpawnOptions> spawnOptions;
	}
	
	public List<spawnGroup> spawnSystemes = new List<spawnGroup>();

	// Use this for initialization
	void Start () {
		if (triggerSpawnSystems == null) return;
		
		var hudTargets = gameObject.GetComponentsInChildren<SniperHUDTargets>(true);
		
		SniperHUDTargets realHitTargets = null;
		
		if (hudTargets != null && hudTargets.Length > 0) {
			realHitTargets = hudTargets[0];
		}
		
		var targetGenerators = gameObject.GetComponentsInChildren<SniperHUDTargetGenerator>(true);
		
		
		for (int i = 0; i < triggerSpawnSystems.Length; i++) {
			// Systems without a timer, or past the end of countdowns, are left untouched.
			if (triggerSpawnSystems[i].timer != null && i < countdowns.Length) {
				triggerSpawnSystems[i].Reset();
				triggerSpawnSystems[i].enabled = false;
				triggerSpawnSystems[i].timer.time = countdowns[i];
				
				triggerSpawnSystems[i].timer.Reset();
				triggerSpawnSystems[i].timer.enabled = true;
				
				if (targetGenerators != null && targetGenerators.Length > i) {
					
					targetGenerators[i].spawnSystem = triggerSpawnSystems[i];
					if (realHitTargets != null) {
						targetGenerators[i].owner = realHitTargets;
					}
					// A missing count entry defaults to one target.
					if (nbrToSpawn.Length > i) {
						targetGenerators[i].totalTargets = nbrToSpawn[i];
					} else {
						targetGenerators[i].totalTargets = 1;
					}
					targetGenerators[i].ForceConnection();
				}
			}
		}
	}
}
