using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An actor on the grid: the squares it blocks, the spots around it where attackers stand, its
/// points of interest (POIs) and what happens when it dies. Subclasses override the actions.
/// </summary>
public class ActionBase : MonoBehaviour
{
	public delegate void Notification();
	public delegate void DestroyNotification(GameObject current);

	/// <summary>A spot on the grid from which the owner can be attacked, held by one attacker.</summary>
	public class AttackLocation
	{
		public enum RequireAttackType
		{
			Normal,
			Ranged
		}

		public ActionBase Owner;
		public Vector3 Position;
		public RequireAttackType AttackType;
		public ActionBase Attacker;
		public float AttackerDistanceSqr = float.MaxValue;

		public AttackLocation(ActionBase owner, Vector3 position, RequireAttackType attackType)
		{
			Owner = owner;
			Position = position;
			AttackType = attackType;
		}
	}

	/// <summary>A grid square the actor blocks.</summary>
	public class BlockedLocation
	{
		public Vector3 Position;

		public BlockedLocation(Vector3 position)
		{
			Position = position;
		}
	}

	/// <summary>
	/// A point of interest of the actor that one user at a time walks to and uses. Enter, Inside
	/// and Exit are the steps of a use, each called every frame until it returns true; its effects
	/// show while it is in use.
	/// </summary>
	public class POILocation
	{
		public ActionBase Owner;
		public Vector3 Position;
		public Vector3 ReferencePosition;
		public Globals.POIType Type;
		public List<GameObject> poiEffects = new List<GameObject>();
		GameObject user;
		bool updateNeeded;

		public POILocation(ActionBase owner, Vector3 position, Globals.POIType type)
		{
			Owner = owner;
			Position = ReferencePosition = position;
			Type = type;
		}

		public GameObject User
		{
			get { return user; }
			set
			{
				user = value;
				foreach (GameObject effect in poiEffects)
				{
					if (effect != null)
						effect.SetActive(user != null);
				}
			}
		}

		public bool InUse
		{
			get { return user != null; }
		}

		/// <summary>True after a use ended or was dropped, until a new user claims it.</summary>
		public bool UpdateNeeded
		{
			get { return updateNeeded; }
		}

		public void NeedsUpdate()
		{
			updateNeeded = true;
		}

		public void ClearUpdate()
		{
			updateNeeded = false;
		}

		public virtual bool Enter(Animation animation)
		{
			return true;
		}

		public virtual bool Inside(Animation animation)
		{
			return true;
		}

		public virtual bool Exit(Animation animation)
		{
			return true;
		}
	}

	public List<AttackLocation> attackLocations = new List<AttackLocation>();
	public List<BlockedLocation> blockedLocations = new List<BlockedLocation>();
	public List<POILocation> poiLocations = new List<POILocation>();
	/// <summary>The POI types (a mask of Globals.POIType) this actor uses.</summary>
	public int interactsWithPOITypes;
	/// <summary>What the actor is as a target, and the score of killing it.</summary>
	public Globals.TargetType targetType = Globals.TargetType.Enemy;
	public Globals.TargetExactType exactType;
	public int score;
	Globals.DeathType deathType;

	/// <summary>How the actor is dying, for the kill it registers.</summary>
	public void SetDeathType(Globals.DeathType type)
	{
		deathType = type;
	}

	public event Notification OnDeathEvent;
	public event DestroyNotification OnDeathEventDestroy;

	public List<POILocation> GetPOIByBitmask(int typeBitmask)
	{
		return poiLocations.FindAll(poi => ((int)poi.Type & typeBitmask) != 0);
	}

	public void AddAttackLocationsOnGrid()
	{
		if (GridManager.Singleton != null)
		{
			foreach (AttackLocation location in attackLocations)
				GridManager.Singleton.AddAttackLocation(location);
		}
	}

	public void RemoveAttackLocationsOnGrid()
	{
		if (GridManager.Singleton != null)
		{
			foreach (AttackLocation location in attackLocations)
				GridManager.Singleton.RemoveAttackLocation(location);
		}
	}

	/// <summary>Blocks every square of blockedLocations (destructable).</summary>
	public virtual void BlockSpace()
	{
		foreach (BlockedLocation location in blockedLocations)
			GridManager.Singleton.BlockLocation(location, true);
	}

	public virtual void UnBlockSpace()
	{
		foreach (BlockedLocation location in blockedLocations)
			GridManager.Singleton.UnBlockLocation(location);
	}

	public virtual bool OnLeftClick()
	{
		return false;
	}

	public virtual bool GoToPosition(Vector3 position)
	{
		return false;
	}

	public virtual bool GoToAndUsePOI(POILocation poiLoc)
	{
		return false;
	}

	public virtual void OnPush(float strength, Vector3 direction)
	{
	}

	public virtual bool FindClosestAttackSpace(Vector3 attackPosition, out AttackLocation location)
	{
		location = null;
		return false;
	}

	public virtual bool FindClosestPOIOfType(Vector3 position, int typebitmask, out POILocation location)
	{
		location = null;
		return false;
	}

	/// <summary>
	/// What every death does: the kill is registered for the results and the kills of all runs
	/// (unless its death type says not to), the actor leaves the grid and its attack spots go.
	/// </summary>
	public void DoDeathActions()
	{
		if (deathType != Globals.DeathType.DontRegister)
		{
			GlobalStatistics.DeathDescriptor kill = new GlobalStatistics.DeathDescriptor();
			kill.targetType = targetType;
			kill.exactType = exactType;
			kill.deathType = deathType;
			kill.score = score;
			GlobalStatistics.DeathDescGroup.descriptors.Add(kill);
			GlobalStatistics.AddKill(exactType);
		}
		RemoveAttackLocationsOnGrid();
		if (GridManager.Singleton != null)
			GridManager.Singleton.RemoveGameObjectFromGrid(gameObject);
	}

	/// <summary>Runs the death actions, fires the death events and destroys the actor.</summary>
	public virtual void OnDeath(float remainingDamage)
	{
		DoDeathActions();
		if (OnDeathEvent != null)
			OnDeathEvent();
		if (OnDeathEventDestroy != null)
			OnDeathEventDestroy(gameObject);
		Destroy(gameObject);
	}
}
