/*
 * Grid object for walls. On removal it clears every location of each recorded BuildingWall from
 * GridManager by that wall's identifier, then runs the base removal.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridObjectWall : GridObject
{
    private List<BuildingWall> walls = new List<BuildingWall>();

    public List<BuildingWall> Walls
    {
        get
        {
            return this.walls;
        }
    }

    override public void RemoveFromGrid()
    {
        for (int i = 0; i < Walls.Count; i++)
        {
            for (int e = 0; e < Walls[i].locations.Count; e++)
            {
                GridManager.Singleton.RemoveWall(Walls[i].locations[e], Walls[i].identifier);
            }
        }

        base.RemoveFromGrid();
    }
}
