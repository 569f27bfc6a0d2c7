/*
 * Turns a door placed on a building into a POIDoor point of interest. CalculatePOIPositions snaps
 * the outside-door marker to its grid square centre and stores it for POIPosition. When the given
 * object carries BuildingActions, it copies the door transforms, clip, speed and effect onto a new
 * POIDoor and adds it to that building's poiLocations.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingDoor : MonoBehaviour
{
    public AnimationClip openClip;
    public GameObject door;
    public List<GameObject> walkToLocation;
    public GameObject outSideDoorLocation;
    public Transform enterDoor;
    public Transform closedDoor;
    public Transform exitDoor;
    public GameObject effect;

    private Vector3 poiPosition;
    public float openingSpeed = 1.0f;

    public Vector3 POIPosition 
    {
        get 
        {
            return this.poiPosition;
        }
    }

    void Start()
    { 
    
    }

    public void CalculatePOIPositions(GameObject buildingActionsHolder)
    {
        // The snapped position is stored even when no BuildingActions is found, so POIPosition is
        // set either way.
        this.poiPosition = TileSelector.SnapPositionToGridCenter(this.outSideDoorLocation.transform.position);
        BuildingActions building = buildingActionsHolder.GetComponent<BuildingActions>();  
        if (building != null)
        {
            POIDoor poiDoor = new POIDoor(building, poiPosition, Globals.POIType.Door);
            // Reads the first entry, so walkToLocation must not be empty when a BuildingActions is
            // present.
            poiDoor.ReferencePosition = walkToLocation[0].transform.position;
            poiDoor.poiEffects.Add(this.effect);
            
            poiDoor.Door = door;
            poiDoor.enterDoor = this.enterDoor;
            poiDoor.closedDoor = this.closedDoor;
            poiDoor.exitDoor = this.exitDoor;
            poiDoor.openingSpeed = this.openingSpeed;
            poiDoor.enterClip = this.openClip;

            building.poiLocations.Add(poiDoor);
        }
    }

    void Update()
    {
    }
}
