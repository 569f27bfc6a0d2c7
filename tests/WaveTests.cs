/*
 * Tests the wave system: waves spawn after their countdowns, advance when their HUD targets die,
 * and finish with a win. Level and wave goals and fail conditions decide success or failure. The
 * spawn system counts living enemies, and HUD targets register, generate and time their
 * completion. Helpers build hidden objects, triggers that show them, bare enemies and spawn
 * systems. Frames steps 0.25 s per frame and records one digit per frame.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Sniper;
using UnityEngine;
using Xunit;

public class WaveTests : EngineTest
{
	class Goal : JEWaveManager.WaveGoalBehaviour
	{
		public bool done;
		public override bool IsComplete => done;
		public override void Reset() { }

		public static Goal Of(bool done)
		{
			var goal = Create<Goal>();
			goal.done = done;
			return goal;
		}
	}

	static GameObject Hidden()
	{
		var go = new GameObject();
		go.SetActive(false);
		return go;
	}

	static OnTriggerInteraction Shows(GameObject go)
	{
		var trigger = Create<OnTriggerInteraction>();
		trigger.activate = new[] { go };
		return trigger;
	}

	static GameObject Enemy(string name = null) { return Create<ActionBase>(name).gameObject; }

	/// <summary>
	/// Death is simulated by calling OnDeath directly on the enemy's ActionBase.
	/// </summary>
	static void Kill(GameObject enemy) { enemy.GetComponent<ActionBase>().OnDeath(0); }

	static void KillTargets()
	{
		foreach (var target in Object.FindObjectsOfType<SniperHUDTargetObject>())
			Kill(target.gameObject);
	}

	static SpawnSystem System(Transform parent, params (GameObject prefab, int count)[] options)
	{
		// The system is built inactive so its timer and spawn options are set before it enables.
		// Parenting keeps local coordinates.
		GameObject go = Hidden();
		go.transform.SetParent(parent, false);
		var system = go.AddComponent<SpawnSystem>();
		system.timer = go.AddComponent<SpawnTimer>();
		foreach (var o in options)
			system.spawnOptions.Add(new SpawnSystem.SpawnOptions { prefab = o.prefab, count = o.count });
		go.SetActive(true);
		return system;
	}

	/// <summary>
	/// The wave's activation shows its own object and its completion shows done. Each countdown
	/// gets one spawn system with one enemy, plus a target generator, all under the wave. A
	/// SniperHUDTargets is the wave's goal.
	/// </summary>
	static JEWave Wave(GameObject done, params float[] countdowns)
	{
		GameObject go = Hidden();
		var wave = go.AddComponent<JEWave>();
		wave.activated = Shows(go);
		wave.completed = Shows(done);
		wave.countdowns = countdowns;
		wave.nbrToSpawn = countdowns.Select(c => 1).ToArray();
		wave.triggerSpawnSystems = countdowns.Select(c =>
		{
			Create<SniperHUDTargetGenerator>(null, go.transform);
			return System(go.transform, (Enemy(), 1));
		}).ToArray();
		wave.goalScenarios = new[] { Create<SniperHUDTargets>(null, go.transform) };
		return wave;
	}

	static string Frames(int n, System.Func<int> read)
	{
		// Each frame adds one character, so each value read has to stay a single digit.
		return string.Concat(Enumerable.Range(0, n).Select(f => { Host.Step(0.25f); return read(); }));
	}

	[Fact]
	public void WavesShowLabelSpawnAfterCountdownsAndAdvanceWhenTargetsDie()
	{
		// totalAlive is static and is reset so counts start at zero.
		SpawnSystem.totalAlive = 0;
		UILabel label = Create<UILabel>();
		label.enabled = false;
		GameObject done = Hidden(), won = Hidden();
		JEWave first = Wave(done, 1f, 2f), second = Wave(Hidden(), 0.5f);
		Make<JEWaveManager>(m =>
		{
			(m.waveLabel, m.waveText, m.onWavesComplete) = (label, new[] { "Wave 1", "Wave 2" }, Shows(won));
			m.wave = new[] { first, second };
		});
		// The first enemy appears in the fifth frame, after the 1 s countdown, and the second in
		// the ninth, after 2 s.
		Assert.Equal("000011112222", Frames(12, () => SpawnSystem.totalAlive));
		Assert.Equal((true, true, "Wave 1", false, false), (first.gameObject.activeSelf, label.enabled, label.text, second.gameObject.activeSelf, done.activeSelf));
		// Killing every target completes wave 1 within three frames: done shows, wave 2 starts and
		// the label changes. Its 0.5 s spawn and a second kill lead to the win.
		KillTargets();
		Host.Steps(3, 0.25f);
		Assert.Equal((true, true, "Wave 2", false), (done.activeSelf, second.gameObject.activeSelf, label.text, won.activeSelf));
		Host.Steps(4, 0.25f);
		KillTargets();
		Host.Steps(3, 0.25f);
		Assert.True(won.activeSelf);
	}

	[Fact]
	public void StartingManagerFiresTheFirstWavesActivationOnce()
	{
		GameObject shown = Hidden();
		var wave = Create<JEWave>();
		wave.activated = Shows(shown);
		// A 0.5 s activation delay shows the object after two 0.25 s frames.
		wave.activated.delay = 0.5f;
		Make<JEWaveManager>(m => m.wave = new[] { wave });
		Host.Steps(2, 0.25f);
		Assert.True(shown.activeSelf);
	}

	[Theory]
	[InlineData(1, false, false, false, false)]
	[InlineData(2, false, false, true, false)]
	[InlineData(0, true, false, false, true)]
	[InlineData(0, false, true, false, true)]
	public void AllLevelGoalsAchieveAndAnyFailConditionFails(int goalsMet, bool levelFail, bool waveFail, bool won, bool lost)
	{
		var manager = Create<JEWaveManager>();
		manager.goalScenarios = new[] { Goal.Of(goalsMet > 0), Goal.Of(goalsMet > 1) };
		manager.failScenarios = new[] { Goal.Of(levelFail), Goal.Of(false) };
		var wave = Create<JEWave>();
		wave.goalScenarios = new[] { Goal.Of(false) };
		wave.failScenarios = new[] { Goal.Of(false), Goal.Of(waveFail) };
		manager.wave = new[] { wave };
		GameObject achieved = Hidden(), failed = Hidden();
		manager.onGoalsAchieved = Shows(achieved);
		manager.onFailed = Shows(failed);
		Host.Steps(3, 0.25f);
		Assert.Equal((won, lost), (achieved.activeSelf, failed.activeSelf));
	}

	[Fact]
	public void SpawnSystemSpawnsAfterCountdownAndCountsTheLiving()
	{
		SpawnSystem.totalAlive = 0;
		// Spawns come every 0.5 s once the count starts: two A and one B. The spawn points
		// alternate between x = 0 and x = 1, so the names end A0, A1, B0. Killing one drops the
		// living count from 3 to 2.
		SpawnSystem system = System(null, (Enemy("A"), 2), (Enemy("B"), 1));
		system.enabled = false;
		system.spawnInterval = 0.5f;
		system.spawnPoints = new[] { new GameObject().transform, new GameObject().transform };
		system.spawnPoints[1].position = Vector3.right;
		var spawned = new List<GameObject>();
		system.OnSpawned += spawned.Add;
		Assert.Equal("000011223333", Frames(12, () => SpawnSystem.totalAlive));
		Assert.Equal(new[] { "A(Clone)0", "A(Clone)1", "B(Clone)0" }, spawned.Select(e => e.name + e.transform.position.x));
		Kill(spawned[0]);
		Assert.Equal(2, SpawnSystem.totalAlive);
	}

	[Fact]
	public void TargetObjectJoinsAtStartAndLeavesOnDeath()
	{
		var targets = Create<SniperHUDTargets>();
		targets.targetAnchor = new GameObject();
		targets.defaultSprite = Hidden();
		GameObject enemy = Enemy();
		enemy.AddComponent<SniperHUDTargetObject>().owner = targets;
		// At start the target clones the default sprite under the anchor. Its death destroys that
		// sprite and completes the targets.
		Host.Step();
		GameObject sprite = targets.targetAnchor.transform.GetChild(0).gameObject;
		Assert.True(sprite.activeSelf && !targets.IsComplete);
		Kill(enemy);
		Host.Step();
		Assert.True(sprite == null && targets.IsComplete);
	}

	[Fact]
	public void GeneratorTargetsSpawnsUpToTotalAndConditionWaitsForThem()
	{
		var targets = Create<SniperHUDTargets>();
		SpawnSystem system = System(null, (Enemy(), 3));
		var generator = Create<SniperHUDTargetGenerator>();
		(generator.spawnSystem, generator.owner, generator.totalTargets) = (system, targets, 2);
		generator.ForceConnection();
		var spawned = new List<GameObject>();
		system.OnSpawned += spawned.Add;
		Host.Step(0.5f);
		Kill(spawned[0]);
		Host.Steps(5, 0.5f);
		Assert.Equal((false, true, false), (targets.IsComplete, spawned[1].GetComponent<SniperHUDTargetObject>() != null, spawned[2].GetComponent<SniperHUDTargetObject>() != null));
		Kill(spawned[1]);
		Host.Step();
		Assert.True(targets.IsComplete);
	}

	[Fact]
	public void CompletionDurationRunsStepsAfterSummedDurationsAndResets()
	{
		var targets = Create<SniperHUDTargets>();
		var duration = targets.completionDuration = Create<SniperHUDTargetsCompletionDuration>();
		var clip = Create<JESoundClip>();
		// 100 samples at 10 Hz make a 10 s clip, still playing at the end.
		clip.clip = AudioClip.Create("Shot", 100, 1, 10, false);
		GameObject a = Hidden(), b = Hidden();
		duration.timerSteps.Add(new SniperHUDTargetsCompletionDuration.TimerInstance { activate = a, clip = clip, duration = 1 });
		duration.timerSteps.Add(new SniperHUDTargetsCompletionDuration.TimerInstance { activate = b, duration = 2 });
		// Values are a = 1, b = 2 and complete = 4. The empty targets count as done: a shows in
		// the sixth frame, and b with completion in the fourteenth, 2 s later as b's duration
		// gives.
		string seen = Frames(16, () => (a.activeSelf ? 1 : 0) + (b.activeSelf ? 2 : 0) + (targets.IsComplete ? 4 : 0));
		Assert.Equal(("0000011111111777", true), (seen, clip.Playing));
		a.SetActive(false);
		// A new target clears completion. After it dies the steps run again from the start, with a
		// showing in the sixth frame.
		GameObject enemy = Enemy();
		enemy.AddComponent<SniperHUDTargetObject>().owner = targets;
		Host.Step(0.25f);
		Assert.False(targets.IsComplete);
		Kill(enemy);
		Assert.Equal("000001", Frames(6, () => a.activeSelf ? 1 : 0));
	}
}
