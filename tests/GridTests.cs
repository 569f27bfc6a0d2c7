using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GridTests : EngineTest
{
	public GridTests()
	{
		GridManager.ClearAllStaticReferences();
		Create<GridManager>();
	}

	static GridSquare Square(float x, float z)
	{
		GridManager.GetSquare(new Vector3(x, 0, z), out GridSquare square);
		return square;
	}

	static GameObject Point(float x, float z)
	{
		var point = new GameObject("Point");
		point.transform.position = new Vector3(x, 0, z);
		return point;
	}

	static BuildingActions Building(string name = "Hut")
	{
		var building = new GameObject(name, typeof(BuildingActions), typeof(PlacementBase), typeof(GridObject));
		building.transform.position = new Vector3(1.5f, 0, 1.5f);
		return building.GetComponent<BuildingActions>();
	}

	/// <summary>The mouse comes over the point, then clicks there.</summary>
	static void Click(float x, float y)
	{
		Host.SetMousePosition(x, y);
		Host.Step();
		Host.SetMouseButton(0, true);
		Host.Step();
		Host.SetMouseButton(0, false);
	}

	[Fact]
	public void BuildMenuOpensPlacesRotatesCancelsAndClosesWithoutPlacing()
	{
		var tiles = Create<TileSelector>();
		var placer = Create<ObjectPlacer>("Menu");
		placer.names = new[] { "Hut", "Wall" };
		placer.objects = new[] { new GameObject("Hut", typeof(PlacementBase)), new GameObject("Wall") };
		placer.gameObject.AddComponent<BuildMenu>();
		Camera cam = Create<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(5, 10, 5);
		cam.transform.eulerAngles = new Vector3(90, 0, 0);
		Click(40, 50);
		Assert.True(tiles.tilesActive);
		Click(120, 20);
		GameObject wall = GameObject.Find("Wall(Clone)");
		Assert.True(placer.IsPlacing && wall != null && GUIManager.Active);
		Click(190, 20);
		Assert.Equal(90, wall.transform.eulerAngles.y, 2);
		Host.SetMousePosition(600, 300);
		Host.Step();
		Assert.False(GUIManager.Active);
		Click(260, 20);
		Assert.True(!placer.IsPlacing && wall == null);
		Click(50, 20);
		Host.SetMousePosition(40, 50);
		Host.Step();
		GameObject hut = GameObject.Find("Hut(Clone)");
		Vector3 at = hut.transform.position;
		Click(40, 50);
		Host.Step();
		Assert.True(hut == null && !GridManager.IsLocationBlocked(at) && !tiles.tilesActive && GUIManager.Active);
	}

	[Fact]
	public void PlacementBlocksItsFootprintAndIsRefusedOnBlockedSquares()
	{
		var corners = Create<PlacementByObjects>();
		corners.positions = new[] { Point(0, 0), Point(2, 0), Point(0, 2), Point(2, 2) };
		corners.gameObject.AddComponent<PlacementBase>();
		Host.Step();
		for (int x = 0; x < 3; x++)
			for (int z = 0; z < 3; z++)
				Assert.Equal(x < 2 && z < 2, GridManager.IsLocationBlocked(new Vector3(x + 0.5f, 0, z + 0.5f)));
		var other = Create<PlacementBase>();
		other.transform.position = new Vector3(1.2f, 0, 0.3f);
		Assert.False(other.Place(true, null));
		other.transform.position = new Vector3(2.2f, 0, 0.3f);
		Assert.True(other.Place(true, null) && GridManager.IsLocationBlocked(other.transform.position));
	}

	[Fact]
	public void LeftClickUpgradesTheBuildingInPlace()
	{
		BuildingActions hut = Building(), tower = Building("Tower");
		tower.gameObject.SetActive(false);
		hut.upgradeToObject = tower.gameObject;
		Host.Step();
		Assert.True(hut.OnLeftClick());
		Host.Step();
		var upgraded = GameObject.Find("Tower(Clone)").GetComponent<BuildingActions>();
		Assert.True(hut == null);
		Assert.Equal(new Vector3(1.5f, 0, 1.5f), upgraded.transform.position);
		Assert.Equal(1, Square(1.5f, 1.5f).blockCount);
		Assert.Same(upgraded, Assert.Single(Square(2.5f, 1.5f).attackLocations).Owner);
		Assert.False(upgraded.OnLeftClick());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void DeathLeavesRuinsAndFreesOrKeepsTheArea(bool keepBlocked)
	{
		BuildingActions hut = Building();
		hut.areaBlockedAfterDestory = keepBlocked;
		hut.replaceBuildingOnDestroy = new GameObject("Ruin");
		hut.destroyedEffect = new GameObject("Smoke");
		var part = Create<BuildingPart>("Part", hut.transform);
		part.intact = new List<GameObject> { new GameObject("Roof") };
		part.destroyed = new List<GameObject> { new GameObject("Rubble") };
		part.destroyed[0].SetActive(false);
		Host.Step();
		Vector3 at = hut.transform.position;
		GridManager.Singleton.AddGameObjectToLocation(at, hut.gameObject);
		hut.OnDeath(0);
		Host.Step();
		Assert.Equal(at, GameObject.Find("Ruin(Clone)").transform.position);
		Assert.Equal(at, GameObject.Find("Smoke(Clone)").transform.position);
		Assert.Equal((false, true), (part.intact[0].activeSelf, part.destroyed[0].activeSelf));
		Assert.Equal((keepBlocked, keepBlocked), (GridManager.IsLocationBlocked(at), hut != null));
		Assert.False(GridManager.IsLocationOccupied(at));
		Assert.Empty(Square(2.5f, 1.5f).attackLocations);
	}

	[Fact]
	public void FindsTheNearestFreeAttackSpotAndPointOfInterestOfAType()
	{
		BuildingActions hut = Building();
		Create<PlacementBase>().transform.position = new Vector3(2.5f, 0, 2.5f);
		Host.Step();
		GridManager.Singleton.AddGameObjectToLocation(new Vector3(2.5f, 0, 1.5f), new GameObject("Guard"));
		ActionBase.AttackLocation held = hut.attackLocations.Find(l => l.Position == new Vector3(2.5f, 0, 0.5f)), spot;
		held.Attacker = hut;
		held.AttackerDistanceSqr = 1;
		var from = new Vector3(5, 0, 1.8f);
		Assert.True(hut.FindClosestAttackSpace(from, out spot));
		Assert.Equal(new Vector3(1.5f, 0, 2.5f), spot.Position);
		held.AttackerDistanceSqr = 100;
		Assert.True(hut.FindClosestAttackSpace(from, out spot) && spot == held);
		foreach (float x in new[] { 0.5f, 4.5f, 2.5f })
			hut.poiLocations.Add(new ActionBase.POILocation(hut, new Vector3(x, 0, 1.5f), x > 4 ? Globals.POIType.ConstructionSite : Globals.POIType.Door));
		Assert.True(hut.FindClosestPOIOfType(from, (int)Globals.POIType.Door, out ActionBase.POILocation poi) && poi == hut.poiLocations[2]);
		Assert.False(hut.FindClosestPOIOfType(from, 1, out poi));
	}

	[Fact]
	public void WallsAreClearedOnlyByTheirOwnGridObject()
	{
		var line = Create<PlacementByObjects>("Wall");
		line.line = true;
		line.positions = new[] { Point(0.5f, 0.5f), Point(3.5f, 0.5f) };
		var post = Create<PlacementByObjects>("Post");
		post.positions = new[] { Point(3.5f, 0.5f) };
		foreach (PlacementByObjects wall in new[] { line, post })
		{
			wall.gameObject.AddComponent<GridObjectWall>();
			wall.gameObject.AddComponent<BuildingWallPlacement>();
		}
		Host.Step();
		var walls = line.GetComponent<GridObjectWall>();
		BuildingWall placed = Assert.Single(walls.Walls);
		Assert.Equal((line.gameObject, 4), (placed.identifier, placed.locations.Count));
		for (int x = 0; x < 4; x++)
			Assert.True(Square(x + 0.5f, 0.5f).IsWall);
		walls.RemoveFromGrid();
		for (int x = 0; x < 4; x++)
			Assert.Equal(x == 3, Square(x + 0.5f, 0.5f).IsWall);
	}
}
