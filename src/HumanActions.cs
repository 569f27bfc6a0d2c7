/*
 * Drives a human unit's actions on the grid. It keeps eight attack locations on the cells around
 * the human's current cell. When the human moves into a new cell, it shifts those locations in
 * place. Movement and point-of-interest commands are passed to HumanBase. FindClosestAttackSpace
 * gives an attacker the nearest free location, or takes one from an attacker that is farther away.
 */
using UnityEngine;

public class HumanActions : ActionBase
{
    private HumanBase humanBase;

    private HumanAttack humanAttack;

    /// <summary>
    /// The grid-centred position at which the attack locations were last placed, used to detect a
    /// cell change.
    /// </summary>
    private Vector3 lastPosition;

    private void Start()
    {
        // Adds doors and construction sites to the point-of-interest types this unit can interact
        // with.
        interactsWithPOITypes |= (int)Globals.POIType.Door;
        interactsWithPOITypes |= (int)Globals.POIType.ConstructionSite;
        this.humanAttack = gameObject.GetComponent<HumanAttack>();
        this.humanBase = gameObject.GetComponent<HumanBase>();
        this.lastPosition = TileSelector.SnapPositionToGridCenter(gameObject.transform.position);
        this.UpdateAttackLocation(true);
        this.AddAttackLocationsOnGrid();
    }

    private void UpdateAttackLocation(bool create)
    {
        // The old grid registrations are removed before the locations are rebuilt or moved, then
        // added again at the new positions.
        this.RemoveAttackLocationsOnGrid();
        int spotIndex = 0;
        for (int i = -1; i <= 1; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                // The centre cell is skipped, which leaves the eight neighbouring cells.
                if (j != 0 || i != 0)
                {
                    Vector3 spotPosition = TileSelector.SnapPositionToGridCenter(gameObject.transform.position);
                    spotPosition.x += j * Globals.GridSpacing;
                    spotPosition.z += i * Globals.GridSpacing;
                    // When updating, spotIndex walks the existing list in the same loop order used
                    // at creation, so each location moves to the same relative neighbour.
                    if (!create)
                    {
                        attackLocations[spotIndex].Position = spotPosition;
                        spotIndex++;
                    }
                    else
                    {
                        attackLocations.Add(new ActionBase.AttackLocation(this, spotPosition, ActionBase.AttackLocation.RequireAttackType.Normal));
                    }
                }
            }
        }
        this.AddAttackLocationsOnGrid();
        this.lastPosition = TileSelector.SnapPositionToGridCenter(gameObject.transform.position);
    }

    private void Update()
    {
        // Compares cells rather than exact positions, so moving within one cell does no work.
        if (GridManager.AreLocationsOnSameGridSquare(this.lastPosition, TileSelector.SnapPositionToGridCenter(gameObject.transform.position)))
        {
            return;
        }
        this.UpdateAttackLocation(false);
    }

    public override bool GoToPosition(Vector3 position)
    {
        if (this.humanBase != null && this.humanBase.SetWalkLocation(position, true, true))
        {
            // Manual movement holds its target and clears any point-of-interest target.
            this.humanBase.HoldTargetPosition = true;
            this.humanBase.POIController.SetPOITarget(null);
            return true;
        }
        return false;
    }

    public override bool GoToAndUsePOI(ActionBase.POILocation poiLoc)
    {
        if (this.humanBase != null && this.GoToPosition(poiLoc.Position))
        {
            // The target is set after GoToPosition, because GoToPosition clears it.
            this.humanBase.POIController.SetPOITarget(poiLoc);
            return true;
        }
        if (this.humanBase != null)
        {
            this.humanBase.POIController.SetPOITarget(null);
        }
        return false;
    }

    public override void OnPush(float strength, Vector3 direction)
    {
        // Looks at the point opposite the push direction, so the human faces where the push came
        // from.
        this.humanBase.gameObject.transform.LookAt(-direction + this.humanBase.gameObject.transform.position);
        this.humanBase.Push(strength, direction);
    }

    public override void OnDeath(float remainingDamage)
    {
        this.RemoveAttackLocationsOnGrid();
        base.OnDeath(remainingDamage);
    }

    public override bool FindClosestAttackSpace(Vector3 attackPosition, out ActionBase.AttackLocation location)
    {
        location = null;
        float closestDistanceSqr = float.MaxValue;
        for (int i = 0; i < attackLocations.Count; i++)
        {
            float distanceSqr = Vector3.SqrMagnitude(attackPosition - attackLocations[i].Position);
            if (!GridManager.IsLocationBlocked(attackLocations[i].Position) && !GridManager.IsLocationOccupied(attackLocations[i].Position))
            {
                // A claimed location can be taken when this attack position is closer than its
                // current attacker's. For example, 4 beats an attacker at 9.
                if (attackLocations[i].Attacker == null || attackLocations[i].AttackerDistanceSqr > distanceSqr)
                {
                    if (closestDistanceSqr > distanceSqr)
                    {
                        closestDistanceSqr = distanceSqr;
                        location = attackLocations[i];
                    }
                }
            }
        }
        return location != null;
    }
}
