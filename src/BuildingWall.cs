/*
 * Record of one wall's grid locations, height and owning object.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingWall
{
    public List<Vector3> locations = new List<Vector3>();
    public float height;
    public GameObject identifier;
}
