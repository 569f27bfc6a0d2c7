/*
 * Tests the trigger and scene-binding helpers: delayed and grouped triggers, a timed cutscene, a
 * pooled object bound to a target, the hide manager, and ground height sampling. Trigger builds an
 * OnTriggerInteraction with a delay, an optional sync group and its targets. A null group means
 * the trigger runs on its own.
 */
using Assets.Scripts.System.Common;
using UnityEngine;
using Xunit;

public class TriggerTests : EngineTest
{
	static OnTriggerInteraction Trigger(float delay, OnTriggerSyncGroup group, params Object[] activate)
	{
		var trigger = Create<OnTriggerInteraction>();
		trigger.delay = delay;
		trigger.syncGroup = group;
		trigger.activate = activate;
		return trigger;
	}

	static GameObject Hidden(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void TriggerSwitchesOnItsTargetsAfterItsDelayAndResetSwitchesThemOff()
	{
		GameObject door = Hidden("Door"), lamp = Hidden("Lamp");
		var label = Create<UILabel>();
		label.enabled = false;
		// The targets mix a GameObject, a nested trigger and a disabled component. With a 0.5 s
		// delay, at 0.25 s the trigger is still running; by 0.75 s all are on. ResetTrigger turns
		// all three off again, including the nested trigger's lamp.
		var trigger = Trigger(0.5f, null, door, Trigger(0, null, lamp), label);
		trigger.Trigger();
		Host.Step(0.25f);
		Assert.True(trigger.IsRunning && !door.activeSelf);
		Host.Step(0.5f);
		Assert.Equal((false, true, true, true), (trigger.IsRunning, door.activeSelf, lamp.activeSelf, label.enabled));
		trigger.ResetTrigger();
		Assert.Equal((false, false, false), (door.activeSelf, lamp.activeSelf, label.enabled));
	}

	[Fact]
	public void SyncGroupRunsQueuedTriggersOneAfterAnother()
	{
		var group = Create<OnTriggerSyncGroup>();
		GameObject first = Hidden("First"), second = Hidden("Second");
		// Both triggers queue in one group. The first, with its 1 s delay, shows in the third 0.5
		// s frame. The second has no delay but waits for it and shows one frame later.
		Trigger(1f, group, first).OnTrigger(false);
		Trigger(0, group, second).OnTrigger(false);
		var seen = new System.Collections.Generic.List<(bool, bool)>();
		for (int frame = 0; frame < 4; frame++)
		{
			Host.Step(0.5f);
			seen.Add((first.activeSelf, second.activeSelf));
		}
		Assert.Equal(new[] { (false, false), (false, false), (true, false), (true, true) }, seen);
	}

	[Fact]
	public void CutsceneFiresOnStartThenOnCompleteAfterItsDurationAndStops()
	{
		GameObject intro = Hidden("Intro"), outro = Hidden("Outro");
		var cutscene = Create<JECutsceneWithTimeout>();
		cutscene.onStart = Trigger(0, null, intro);
		cutscene.onComplete = Trigger(0, null, outro);
		cutscene.duration = 1f;
		// The duration is 1 s. Four 0.25 s frames fire onStart only; the fifth fires onComplete
		// and disables the cutscene.
		Host.Steps(4, 0.25f);
		Assert.Equal((true, false), (intro.activeSelf, outro.activeSelf));
		Host.Step(0.25f);
		Assert.Equal((true, false), (outro.activeSelf, cutscene.enabled));
	}

	[Theory]
	[InlineData(false, 0f)]
	[InlineData(true, 2f)]
	public void BoundObjectFollowsItsTargetAndBindsAgainWhenReused(bool useStartUpDelta, float offset)
	{
		var target = new GameObject("Target");
		target.transform.position = new Vector3(1, 0, 0);
		var bind = Create<JEBindToObjectByPositionOnly>();
		bind.boundTo = target;
		bind.useStartUpDelta = useStartUpDelta;
		// The pooled copy starts at x = 3 while the target is at x = 1. With useStartUpDelta that
		// offset of 2 is kept as it follows; without it the copy sits on the target.
		GameObject copy = JERecyclePool.Create(bind.gameObject, new Vector3(3, 0, 0), Quaternion.identity, 1f);
		Host.Step();
		target.transform.position = new Vector3(5, 1, 0);
		Host.Step();
		Assert.Equal(new Vector3(5 + offset, 1, 0), copy.transform.position);
		Host.Steps(30);
		target.transform.position = new Vector3(9, 0, 0);
		// Asking the pool again hands back the same copy, which binds at once to the target's new
		// position plus the same offset.
		Assert.Same(copy, JERecyclePool.Create(bind.gameObject, Vector3.zero, Quaternion.identity));
		Assert.Equal(new Vector3(9 + offset, 0, 0), copy.transform.position);
	}

	[Fact]
	public void HideManagerFollowsTheHideSceneObjectState()
	{
		// With ActiveState true and the hider enabled, the listed tree is hidden. Toggling the
		// hider flips the tree at once, without a frame.
		JEHideSceneObject.ActiveState = true;
		var hider = Create<JEHideSceneObject>();
		var tree = new GameObject("Tree");
		Create<JEHideManager>().objectsToHide = new[] { tree };
		Host.Step();
		Assert.False(tree.activeSelf);
		hider.enabled = false;
		Assert.True(tree.activeSelf);
		hider.enabled = true;
		Assert.False(tree.activeSelf);
	}

	[Fact]
	public void TerrainBinderRegistersTheGroundThatSampleHeightMeasures()
	{
		var ground = Create<TerrainBinder>("Ground").gameObject;
		ground.transform.position = new Vector3(0, 3, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(10, 2, 10);
		// The box is centred at y = 3 and 2 tall, so its top is 4. A point outside it at x = 50
		// reports 3, the ground object's own height.
		Assert.Equal(4f, Globals.SampleHeight(new Vector3(2, 0, 2)), 3);
		Assert.Equal(3f, Globals.SampleHeight(new Vector3(50, 0, 2)), 3);
	}

	[Theory]
	[InlineData(3f, false)]
	[InlineData(50f, false)]
	[InlineData(3f, true)]
	public void SampleHeightOverRoundGroundsIsTheirTop(float radius, bool capsule)
	{
		var ground = Create<TerrainBinder>("Ground").gameObject;
		if (capsule)
		{
			// A sphere of radius r at the origin has its top at r. A capsule lying along x, 4r
			// long, has the same top over its middle.
			CapsuleCollider lying = ground.AddComponent<CapsuleCollider>();
			lying.radius = radius;
			lying.height = 4f * radius;
			lying.direction = 0;
		}
		else
			ground.AddComponent<SphereCollider>().radius = radius;
		Assert.Equal(radius, Globals.SampleHeight(Vector3.zero), 3);
	}
}
