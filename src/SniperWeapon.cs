using UnityEngine;

/// <summary>
/// A weapon of the player, registered by its type. Fired through the scope, it kicks the view by
/// its recoil and reloads; meanwhile the fire button is hidden. Its triggers (AWeaponTrigger
/// components on it or below it) hear it fire, start and end reloading, the fire button's press
/// and release, and when it becomes the active weapon or stops being it.
/// </summary>
public class SniperWeapon : MonoBehaviour
{
	public abstract class AWeaponTrigger : MonoBehaviour
	{
		public abstract void WeaponFired();
		public abstract void WeaponReloadStarted();
		public abstract void WeaponReloadEnded();
		public abstract void FireButtonPressed();
		public abstract void FireButtonReleased();
		public abstract void WeaponActive();
		public abstract void WeaponInActive();
	}

	public GlobalStatistics.JEWeapon.Weapons weaponType;
	public float damage = 1.0f;
	public float reloadTime = 1.0f;
	/// <summary>How far (degrees) a shot kicks the view up.</summary>
	public float recoil = 2.0f;

	JEGUIWeaponBinder binder;
	float reloadLeft;
	float shotDamage;
	float shotReloadTime;

	public JEGUIWeaponBinder weaponBinder
	{
		get { return binder; }
		set
		{
			binder = value;
			binder.buttonClicked.OnFullButtonClick += SwitchToThis;
		}
	}

	/// <summary>Takes the talents' factors: the damage of a shot and how soon the weapon is ready again.</summary>
	public void ApplyFactors(SniperScope scope)
	{
		shotDamage = damage * scope.DamageFactor;
		shotReloadTime = reloadTime / (scope.ReloadSpeedFactor * scope.WeaponRecoveryFactor);
	}

	public bool Reloading
	{
		get { return reloadLeft > 0.0f; }
	}

	void Awake()
	{
		GlobalStatistics.guiBinderWeapons[weaponType] = this;
	}

	void Start()
	{
		if (SniperScope.instance != null)
			ApplyFactors(SniperScope.instance);
	}

	void SwitchToThis(ButtonClicked sender, bool clicked)
	{
		SniperWeaponSwitcher.SwitchTo(this);
	}

	/// <summary>Tells the weapon and its binder it is (or no longer is) the active weapon.</summary>
	public void SetActive(bool active)
	{
		if (active)
			Notify(t => t.WeaponActive());
		else
			Notify(t => t.WeaponInActive());
		if (binder != null)
		{
			if (active)
				binder.Active.Trigger();
			else
				binder.DeActivate.Trigger();
		}
	}

	public void Notify(System.Action<AWeaponTrigger> message)
	{
		foreach (AWeaponTrigger trigger in GetComponentsInChildren<AWeaponTrigger>(true))
			message(trigger);
	}

	/// <summary>Fires through the scope (unless reloading) and starts the reload.</summary>
	public bool Fire(SniperScope scope)
	{
		if (Reloading)
			return false;
		scope.Shoot(shotDamage);
		SniperMouse.Recoil(recoil * scope.recoilFactor, 0.0f);
		Notify(t => t.WeaponFired());
		reloadLeft = shotReloadTime;
		if (scope.guiFireButton != null)
			scope.guiFireButton.CanFire(false);
		Notify(t => t.WeaponReloadStarted());
		return true;
	}

	void Update()
	{
		if (!Reloading)
			return;
		reloadLeft -= Time.deltaTime;
		if (Reloading)
			return;
		if (SniperScope.instance.guiFireButton != null)
			SniperScope.instance.guiFireButton.CanFire(true);
		Notify(t => t.WeaponReloadEnded());
	}
}
