/*
 * Places a wall and records it for later grid removal. Start collects child doors and the
 * GridObjectWall, and places at once if placeOnStartUp is set. UseBlockedLocationsAndPlace blocks
 * the squares through ObjectPlacer and appends a BuildingWall to that GridObjectWall.
 */
using UnityEngine;

public class BuildingWallPlacement : PlacementBase
{

    private GridObjectWall gridWall;
    public bool wall_X_Aligned = true;

    // Use this for initialization
    void Start()
    {
        poiDoors = this.GetComponentsInChildren<BuildingDoor>();
        this.gridWall = this.GetComponent<GridObjectWall>();
        if (placeOnStartUp)
        {
            Place(false, null);
        }

    }

    override public void UseBlockedLocationsAndPlace()
    {
        ObjectPlacer.BlockAndPlaceWall(this.gameObject, locationsToBlock, attackLocations, attackType, height);
        BuildingWall wall = new BuildingWall();
        // The list is shared, not copied.
        wall.locations = this.locationsToBlock;
        wall.identifier = this.gameObject;
        gridWall.Walls.Add(wall);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
