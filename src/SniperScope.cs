using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's scope and shot. When the fire button reports a shot (while aiming is on), the
/// active weapon fires: the aim ray through the middle of the view hits the first target (more
/// with piercing) and damages its health. The talents set the factors below.
/// </summary>
public class SniperScope : MonoBehaviour
{
	public static SniperScope instance;
	public static SniperCameraShake shake;

	public SniperFireController guiFireButton;
	/// <summary>The look stick; Awake hands it to SniperMouse, which turns the view by it.</summary>
	public UIJoystick touchController;
	/// <summary>The scope's overlay, shown while showScope is set.</summary>
	public GameObject scopeOverlay;
	public bool showScope = true;
	public bool useTouch = false;
	public bool enableAim = true;
	public bool throwItem = false;
	[HideInInspector]
	public SniperWeapon activeWeapon;

	public float bulletSpeedFactor = 1.0f;
	public float balanceModifier = 1.0f;
	public float shakeAmount = 1.0f;
	public float WeaponRecoveryFactor = 1.0f;
	public float ReloadSpeedFactor = 1.0f;
	public float DamageFactor = 1.0f;
	/// <summary>How many targets beyond the first a shot goes through.</summary>
	public float PiercingAbility = 0.0f;
	public float recoilFactor = 1.0f;
	/// <summary>The chance (0 to 1) that a shot does double damage.</summary>
	public float criticalStrikeChance = 0.0f;
	public float chargeModifier = 1.0f;

	bool wasPushed;
	/// <summary>Whether the fire button was pressed since the last click, so a click without a press fires nothing.</summary>
	bool pressedSinceClick;

	void Awake()
	{
		instance = this;
		SniperMouse.touchController = touchController;
	}

	static Camera View
	{
		get { return Camera.main; }
	}

	/// <summary>What the aim ray through the screen position hits, nearest first.</summary>
	public static RaycastHit[] SnipeObject(Vector3 screenPosition)
	{
		return Physics.RaycastAll(View.ScreenPointToRay(screenPosition));
	}

	/// <summary>
	/// What lies below the point distance ahead on the ground, turned from the view's heading by
	/// the screen x across rotationLimit (degrees, left to right edge), nearest first.
	/// </summary>
	public static RaycastHit[] SnipeAboveAndDown(float x, float distance, Vector2 rotationLimit)
	{
		Vector3 forward = View.transform.forward;
		forward.y = 0.0f;
		float turn = Mathf.Lerp(rotationLimit.x, rotationLimit.y, x / Screen.width);
		Vector3 point = View.transform.position + Quaternion.Euler(0.0f, turn, 0.0f) * forward.normalized * distance;
		return Physics.RaycastAll(new Ray(point + Vector3.up * 1000.0f, Vector3.down));
	}

	/// <summary>The talents changed the factors: every weapon takes them.</summary>
	public void NotifiyWeaponOfChange()
	{
		foreach (SniperWeapon weapon in GlobalStatistics.guiBinderWeapons.Values)
		{
			if (weapon != null)
				weapon.ApplyFactors(this);
		}
	}

	/// <summary>
	/// Counts the shot, and damages the health of the first target of the aim ray and, with
	/// piercing, of the ones behind it; each target hit is counted.
	/// </summary>
	public void Shoot(float damage)
	{
		GlobalStatistics.SniperShotsFired++;
		GlobalStatistics.AllSniperShotsFired++;
		if (Random.value < criticalStrikeChance)
			damage *= 2.0f;
		int targets = 1 + (int)PiercingAbility;
		foreach (RaycastHit hit in SnipeObject(new Vector3(Screen.width / 2.0f, Screen.height / 2.0f, 0.0f)))
		{
			if (targets-- <= 0)
				break;
			HealthBase health = hit.collider.GetComponentInParent<HealthBase>();
			ReferenceBase reference = hit.collider.GetComponentInParent<ReferenceBase>();
			if (health == null && reference != null)
				health = reference.Health;
			if (health == null)
				continue;
			GlobalStatistics.TotalHits++;
			GlobalStatistics.AllSniperShotHits++;
			GlobalStatistics.HitDescriptor hitDescriptor = new GlobalStatistics.HitDescriptor();
			hitDescriptor.score = health.hitScore;
			GlobalStatistics.HitDescriptors.Add(hitDescriptor);
			ActionBase action;
			if (Globals.GetActionOnObject(health.gameObject, out action))
				action.SetDeathType(Globals.DeathType.Shot);
			health.Damage(damage);
		}
	}

	SniperWeapon ActiveWeapon
	{
		get
		{
			JEHUDWeaponSlot firstSlot;
			if (activeWeapon == null && SniperWeaponSwitcher.weaponSlotsUsed.TryGetValue(0, out firstSlot) && firstSlot != null)
				GlobalStatistics.guiBinderWeapons.TryGetValue(firstSlot.autoBoundWeapon, out activeWeapon);
			return activeWeapon;
		}
	}

	void Update()
	{
		if (scopeOverlay != null)
			scopeOverlay.SetActive(showScope);
		if (guiFireButton == null || ActiveWeapon == null)
			return;
		if (guiFireButton.isPushed != wasPushed)
		{
			wasPushed = guiFireButton.isPushed;
			pressedSinceClick |= wasPushed;
			if (wasPushed)
				activeWeapon.Notify(t => t.FireButtonPressed());
			else
				activeWeapon.Notify(t => t.FireButtonReleased());
		}
		if (guiFireButton.isClicked)
		{
			guiFireButton.isClicked = false;
			if (enableAim && !throwItem && pressedSinceClick)
				activeWeapon.Fire(this);
			pressedSinceClick = false;
		}
	}
}
