/*
 * Gives a placed building its grid footprint, attack slots, points of interest, upgrade and
 * destruction behaviour on top of ActionBase. Start caches the GridObject and every BuildingPart
 * child, which OnDeath later switches off. BlockSpace and UnBlockSpace mark and clear
 * blockedLocations in GridManager. Upgrade clears them, spawns and places the upgrade, then ends
 * this building through base.OnDeath, which skips the replacement, effect and parts handling of
 * the override. OnDeath either leaves the area blocked or frees it before finishing the base
 * death.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BuildingActions : ActionBase
{
    public GameObject upgradeToObject;
    public List<GameObject> variants;
    public GameObject currentObject;
    public GameObject replaceBuildingOnDestroy = null;
    protected List<BuildingPart> buildingParts;
    public GameObject destroyedEffect = null;
    /// <summary>
    /// When true, OnDeath keeps the footprint blocked in GridManager and runs DoDeathActions
    /// instead of base.OnDeath.
    /// </summary>
    public bool areaBlockedAfterDestory = false;
    /// <summary>
    /// Passed to GridManager.BlockLocation for each blocked square in BlockSpace.
    /// </summary>
    public bool destructable = true;
    /// <summary>
    /// Triggered with false from DeathEventDestroy, which is only subscribed when this is set at
    /// Start.
    /// </summary>
    public OnTriggerInteraction onDeath = null;
    private GridObject gridObject;

    public bool HasUpgrade
    {
        get { return upgradeToObject != null; }
    }

    // Use this for initialization
    void Start()
    {
        this.gridObject = GetComponent<GridObject>();
        // The true argument includes inactive children, so parts hidden at start are still
        // switched off in OnDeath.
        buildingParts = new List<BuildingPart>(GetComponentsInChildren<BuildingPart>(true));
        if (onDeath != null)
        {
            // Subscribing only when onDeath is set is what lets DeathEventDestroy use it without a
            // null check.
            OnDeathEventDestroy += DeathEventDestroy;
        }
    }

    public void DeathEventDestroy(GameObject current)
    {
        onDeath.OnTrigger(false);
    }

    /// <summary>
    /// Picks the nearest attack location to attackPosition by squared distance. It skips squares
    /// that are blocked or occupied, and slots whose current attacker is already at least as close
    /// as this caller. It returns false with a null location when none qualify, including an empty
    /// list.
    /// </summary>
    public override bool FindClosestAttackSpace(Vector3 attackPosition, out ActionBase.AttackLocation location)
    {

        location = null;
        if (attackLocations.Count < 1)
        {
            return false;
        }

        float distance = float.MaxValue;

        for (int i = 0; i < attackLocations.Count; i++)
        {

            float tempDistance = (attackPosition - attackLocations[i].Position).sqrMagnitude;
            if (GridManager.IsLocationBlocked(attackLocations[i].Position))
            {
                continue;
            }

            if (GridManager.IsLocationOccupied(attackLocations[i].Position))
            {
                continue;
            }

            

            // Example: an attacker at squared distance 16 keeps its slot against a caller at 25,
            // but a caller at 9 may take it.
            if (attackLocations[i].Attacker != null && attackLocations[i].AttackerDistanceSqr <= tempDistance)
            {
                continue;
            }

            if (distance > tempDistance)
            {
                distance = tempDistance;
                location = attackLocations[i];
            }

        }

        if (location != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the nearest location among those GetPOIByBitmask gives. It is false only when that
    /// list is empty, because any finite squared distance beats float.MaxValue, so the first entry
    /// is always taken at least.
    /// </summary>
    public override bool FindClosestPOIOfType(Vector3 position, int typebitmask, out ActionBase.POILocation location)
    {
        location = null;
        List<ActionBase.POILocation> locations = GetPOIByBitmask(typebitmask);
        if (locations.Count == 0)
        {
            return false;
        }

        float distance = float.MaxValue;

        for (int i = 0; i < locations.Count; i++)
        {
            float tempDistance = (position - locations[i].Position).sqrMagnitude;

            if (distance > tempDistance)
            {
                distance = tempDistance;
                location = locations[i];
            }

        }


        return true;
    }

    public override void UnBlockSpace()
    {
        for (int i = 0; i < blockedLocations.Count; i++)
        {
            GridManager.Singleton.UnBlockLocation(blockedLocations[i]);
        }
    }

    public override void BlockSpace()
    {
        for (int i = 0; i < blockedLocations.Count; i++)
        {
            GridManager.Singleton.BlockLocation(blockedLocations[i], destructable);
        }
    }

    public override bool OnLeftClick()
    {
        return this.Upgrade();
    }

    public bool Upgrade()
    {
        if (!HasUpgrade)
        {
            return false;
        }
        // Frees the footprint first so the upgrade's own placement can block the same squares.
        this.UnBlockSpace();
        Vector3 position = this.gameObject.transform.position;


        // Spawns at the first blocked location, so blockedLocations must hold at least one entry;
        // the position is reset to this building's transform after placing.
        GameObject newObject = (GameObject)(GameObject.Instantiate(upgradeToObject, blockedLocations[0].Position, this.gameObject.transform.rotation));
        newObject.SetActive(true);
        PlacementBase placement = newObject.GetComponent<PlacementBase>();
        // Turned off before Place so a Start that checks placeOnStartUp, as
        // BuildingWallPlacement's does, doesn't place it a second time.
        placement.placeOnStartUp = false;
        placement.Place(false, null);
        newObject.transform.position = position;
        // Calls the base death directly, so an upgrade does not trigger the replacement building,
        // destroyed effect or building-part handling of the override.
        base.OnDeath(0);
        return true;
    }

    override public void OnDeath(float remainingDamage)
    {
        if (replaceBuildingOnDestroy != null)
        {
            GameObject.Instantiate(replaceBuildingOnDestroy, this.gameObject.transform.position, replaceBuildingOnDestroy.transform.rotation);
        }

        if (destroyedEffect != null)
        {
            GameObject.Instantiate(destroyedEffect, this.gameObject.transform.position, destroyedEffect.transform.rotation);
        }

        // Every part is told the building is gone, on both branches below.
        for (int i = 0; i < buildingParts.Count; i++)
        {
           buildingParts[i].SetBuildingStatus(false);
        }
        // The squares stay blocked here; only the grid registration is removed.
        if (areaBlockedAfterDestory)
        {
            DoDeathActions();
            this.gridObject.RemoveFromGrid();
        }
        else
        {
            this.UnBlockSpace();
            this.gridObject.RemoveFromGrid();

            base.OnDeath(remainingDamage);
        }

    }

  

}
