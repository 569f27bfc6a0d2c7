/*
 * Aims a pan-and-tilt turret at the first collider with the set tag that enters its trigger, and
 * fires missiles from a random muzzle on a reload timer. Trigger enter sets the target and trigger
 * exit clears it. While there is a target, Update eases both pivots toward helper transforms aimed
 * at it and fires whenever the timer has run out. Each missile fired is given the current target
 * to steer toward.
 */
using UnityEngine;


public class MissileTurret : MonoBehaviour {
	public GameObject missile = null;
	public GameObject muzzleEffect = null;
	public float reloadTime = 1.1f;
	public float turnSpeed = 1.1f;
	public float firePauseTime = 0.25f;
	public float spreadAmount = 0.001f;
	public string TriggerOnTag = "Enemy";
	private Transform myTarget;
	
	public Transform[] muzzlePositions;
	public Transform pivot_Tilt;
	public Transform pivot_Pan;
	
	
	private Transform aim_Pan;
	private Transform aim_Tilt;
	
	private float nextFireTime = 0.0f;
	
	void Start () {
		// These empty helper objects give the wanted pan and tilt rotations, which the pivots then
		// ease towards; they sit under the turret so they go when it is destroyed.
		aim_Pan = new GameObject().transform;
		aim_Tilt = new GameObject().transform;
		aim_Pan.parent = gameObject.transform;
		aim_Tilt.parent = gameObject.transform;
		
		aim_Pan.position = gameObject.transform.position;
		aim_Pan.rotation = gameObject.transform.rotation;
		
		aim_Tilt.position = gameObject.transform.position;
		aim_Tilt.rotation = gameObject.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (myTarget == null) return;
		
		aim_Pan.position = gameObject.transform.position;
		aim_Tilt.position = gameObject.transform.position;
		
		aim_Pan.LookAt(myTarget);
		// Keeping only the yaw makes the pan pivot turn horizontally, while the tilt helper keeps
		// the full look rotation.
		aim_Pan.eulerAngles = 
			new Vector3(0.0f, aim_Pan.eulerAngles.y, 0.0f);
		
		aim_Tilt.LookAt(myTarget);
		
		// Each frame the Lerp closes a share of the remaining angle equal to deltaTime times
		// turnSpeed, so the turn slows near the aim. At 60 fps with turnSpeed 1.1, that share is
		// about 1.8 percent.
		pivot_Pan.rotation = Quaternion.Lerp(pivot_Pan.rotation, 
			aim_Pan.rotation, Time.deltaTime * turnSpeed);
			
		pivot_Tilt.rotation = Quaternion.Lerp(pivot_Tilt.rotation, 
			aim_Tilt.rotation, Time.deltaTime * turnSpeed);
		
		if (Time.time >= nextFireTime)
		{			
			FireProjectile();
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The turret holds one target at a time, and later arrivals are ignored until it leaves.
		if (myTarget != null) return;
		if (other.gameObject.tag == TriggerOnTag)
		{
			// The first shot comes after half a reload, which is 0.55 seconds with the default
			// reloadTime.
			nextFireTime = Time.time + reloadTime * 0.5f;
			myTarget = other.gameObject.transform;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.transform == myTarget)
		{
			myTarget = null;
		}
	}
	
	void FireProjectile()
	{
		
		if (GetComponent<AudioSource>() != null)
		{
			GetComponent<AudioSource>().Play();
		}
		
		// The timer is reset before the muzzle check, so with no muzzles the sound still plays
		// once per reload.
		nextFireTime = Time.time + reloadTime;
		
		if (muzzlePositions == null || muzzlePositions.Length <= 0)
			return;
		
		// The int Range excludes its maximum, so the index runs from 0 to Length minus 1.
		int randomMuzzleIndex = Random.Range(0, muzzlePositions.Length);
		
		
		if (muzzleEffect != null)
		{
			Instantiate(muzzleEffect, muzzlePositions[randomMuzzleIndex].position, 
				muzzlePositions[randomMuzzleIndex].rotation);
		}
		
		var missileInstance = (GameObject)Instantiate(missile, 
				muzzlePositions[randomMuzzleIndex].position, 
				muzzlePositions[randomMuzzleIndex].rotation);
		var missileScript = missileInstance.GetComponent<Missile>();
		if (missileScript != null)
		{
			missileScript.myTarget = myTarget;
		}		
	}
}
