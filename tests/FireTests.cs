using System;
using Assets.Scripts.System.Security;
using UnityEngine;
using Xunit;
using W = GlobalStatistics.JEWeapon.Weapons;

public class FireTests : EngineTest
{
	static HealthBase Target(float z, float health)
	{
		var h = Create<SphereCollider>("Target").gameObject.AddComponent<HealthBase>();
		h.transform.position = new Vector3(0f, 0f, z);
		h.CurrentHealth = h.MaxHealth = health;
		h.gameObject.AddComponent<ActionBase>();
		return h;
	}

	static AnimationClip Clip(Animation anim, string name)
	{
		var clip = new AnimationClip { name = name };
		anim.AddClip(clip, name);
		return clip;
	}

	static GameObject Hidden()
	{
		var go = new GameObject("Shown");
		go.SetActive(false);
		return go;
	}

	static OnTriggerInteraction Shows(GameObject target, Transform parent)
	{
		var t = Create<OnTriggerInteraction>("Trigger", parent);
		t.activate = new UnityEngine.Object[] { target };
		return t;
	}

	[Theory]
	[InlineData(0f, 10f, 1)]
	[InlineData(1f, 4f, 2)]
	public void ReleasingFireShootsTheActiveWeaponThroughTheScopeKicksAndReloads(float piercing, float farHealth, int hits)
	{
		GlobalStatistics.SniperShotsFired = GlobalStatistics.TotalHits = 0;
		SniperWeaponSwitcher.weaponSlotsUsed.Clear();
		var cam = Create<Camera>("Camera");
		cam.gameObject.tag = "MainCamera";
		UICamera.currentCamera = cam;
		var mouse = Create<SniperMouse>();
		mouse.enabled = false;
		FPSMovementController.Singleton = Create<FPSMovementController>();
		FPSMovementController.Singleton.enabled = false;
		HealthBase near = Target(5f, 6f), far = Target(10f, 10f);
		var scope = Create<SniperScope>();
		scope.DamageFactor = 2f;
		scope.PiercingAbility = piercing;
		scope.recoilFactor = 1.5f;
		var fire = scope.guiFireButton = Create<SniperFireController>();
		var buttonParent = new GameObject("FireButton");
		fire.buttonClicked = Create<ButtonClicked>("Button", buttonParent.transform);
		fire.buttonClicked.transform.position = Vector3.forward;
		var weapon = scope.activeWeapon = Create<SniperWeapon>();
		weapon.damage = 3f;
		weapon.reloadTime = 0.5f;
		var anim = weapon.gameObject.AddComponent<Animation>();
		var melee = weapon.gameObject.AddComponent<JEWeaponMeleeTriggers>();
		melee.weaponCharging = Clip(anim, "charging");
		melee.fire = Clip(anim, "fire");
		melee.weaponReady = Clip(anim, "ready");

		Host.SetMouseButton(0, true);
		Host.Step();
		Host.SetMouseButton(0, false);
		Host.Steps(2);
		Assert.True(near == null);
		Assert.Equal(farHealth, far.CurrentHealth);
		Assert.Equal(1, GlobalStatistics.SniperShotsFired);
		Assert.Equal(hits, GlobalStatistics.TotalHits);
		Assert.Equal(hits, GlobalStatistics.AllSniperShotHits);
		Assert.Equal(2f * 1.5f + melee.addVelocityVector.y, mouse.RotationY, 4);
		Assert.True(anim.IsPlaying("fire"));
		Assert.False(buttonParent.activeSelf);
		Host.Steps(20);
		Assert.True(anim.IsPlaying("ready"));
		Assert.True(buttonParent.activeSelf);
		Assert.Equal(1, GlobalStatistics.SniperShotsFired);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void InScopeModeEachPressAndReleaseFiresOneShotAndReloadsFireNothing()
	{
		GlobalStatistics.SniperShotsFired = 0;
		SniperWeaponSwitcher.weaponSlotsUsed.Clear();
		FPSMovementController.Singleton = null;
		var cam = Create<Camera>("Camera");
		cam.gameObject.tag = "MainCamera";
		UICamera.currentCamera = cam;
		var scope = Create<SniperScope>();
		var fire = scope.guiFireButton = Create<SniperFireController>();
		fire.buttonClicked = Create<ButtonClicked>("Button", fire.transform);
		fire.collisionButton = Create<SphereCollider>("Inner");
		fire.collisionLimit = Create<SphereCollider>("Outer");
		fire.activationObjects = new GameObject[0];
		fire.activationTweens = fire.fadeTweens = new UITweener[0];
		scope.activeWeapon = Create<SniperWeapon>();
		scope.activeWeapon.reloadTime = 0.5f;
		for (int shots = 1; shots <= 2; shots++)
		{
			Host.SetMouseButton(0, true);
			Host.Step();
			Host.SetMouseButton(0, false);
			Host.Steps(60);
			Assert.Equal(shots, GlobalStatistics.SniperShotsFired);
		}
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	[Theory]
	[InlineData(false, W.Hunter, W.OldGun)]
	[InlineData(true, W.OldGun, W.Hunter)]
	public void HudSlotsShowTheChosenWeaponsAndTheirButtonsSwitchTheActiveWeapon(bool debug, W first, W second)
	{
		JEDebugSelectedWeapons.debugWeapons = null;
		SniperWeaponSwitcher.weaponSlotsUsed.Clear();
		GlobalStatistics.guiBinderWeapons.Clear();
		JEDataAccess.SetString(JEGUISelectWeaponSlot.selectedWeaponSlotString + 1, W.OldGun.ToString());
		if (debug)
			Create<JEDebugSelectedWeapons>().weapons = new[] { W.OldGun, W.Hunter };
		var scope = Create<SniperScope>();
		scope.guiFireButton = Create<SniperFireController>();
		scope.guiFireButton.enabled = false;
		GameObject activated = Hidden(), deactivated = Hidden();
		foreach (W type in new[] { W.Hunter, W.OldGun })
		{
			Make<SniperWeapon>(w => w.weaponType = type);
			Make<JEGUIWeaponBinder>(b =>
			{
				b.weaponType = type;
				b.buttonClicked = Create<ButtonClicked>("Button", b.transform);
				b.Active = Shows(type == second ? activated : Hidden(), b.transform);
				b.DeActivate = Shows(type == first ? deactivated : Hidden(), b.transform);
			});
		}
		var slots = new[] { Make<JEHUDWeaponSlot>(s => s.weaponSlot = 0), Make<JEHUDWeaponSlot>(s => s.weaponSlot = 1) };

		Host.Step();
		JEGUIWeaponBinder firstBinder = GlobalStatistics.guiBinderWeapons[first].weaponBinder;
		JEGUIWeaponBinder secondBinder = GlobalStatistics.guiBinderWeapons[second].weaponBinder;
		Assert.Same(slots[0].transform, firstBinder.transform.parent);
		Assert.Same(slots[1].transform, secondBinder.transform.parent);
		Assert.True(firstBinder.gameObject.activeSelf && secondBinder.gameObject.activeSelf);
		Assert.Same(GlobalStatistics.guiBinderWeapons[first], scope.activeWeapon);

		secondBinder.buttonClicked.SendMessage("OnClick");
		Assert.Same(GlobalStatistics.guiBinderWeapons[second], scope.activeWeapon);
		Assert.True(activated.activeSelf && deactivated.activeSelf);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}
}
