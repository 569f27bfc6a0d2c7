/*
 * A path waypoint that can hold a wait, an arrival trigger and wait animations. It also keeps the
 * nearby non-wall grid squares it finds at Start, sorted nearest first, so an arriving follower
 * can be sent to a free square instead of the node itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SearchPathNode : MonoBehaviour {

	public bool wait = false;
	public float waitAndloopAnimationFor = 1f;
	public OnTriggerInteraction onArrival;
	public List<AttackBase.AnimationClipTime> animationTypes = new List<AttackBase.AnimationClipTime>();
	public List<GridSquare> alternatives = new List<GridSquare>();

	public AttackBase.AnimationClipTime GetRandomWaitAnimation()
	{
		if (animationTypes == null || animationTypes.Count <= 0)
		{
			return null;
		}

		// The integer overload excludes the maximum, so every list index can be picked.
		int rand = UnityEngine.Random.Range(0, animationTypes.Count);
		return animationTypes[rand];
	}

	public Vector3 GetBestFreeLocation()
	{
		// The list is sorted nearest first, so the first square that is neither occupied nor
		// blocked is the closest free one.
		for (int i = 0; i < alternatives.Count; i++)
		{
			if (!alternatives[i].IsOccupied && !alternatives[i].IsBlocked)
			{
				Vector2 pos = new Vector2(alternatives[i].X, alternatives[i].Y);
				return GridManager.GridPositionToWorldPosition(ref pos);
			}
		}
		// If no alternative is free, the node's own position is used.
		return gameObject.transform.position;
	}

	private void Start()
	{
		CalculateAlternatives(Globals.GridSpacing * 2f);
	}

	public void CalculateAlternatives(float size)
	{
		// With size = GridSpacing * 2 this gives 2, so xOff = 2, maxMagnitude = 16, and offsets
		// run from -2 to 2.
		float searchAreaMultiplier = size * 2f / Globals.GridSpacing * 0.5f;
		
		// Adding 0.5 before truncating rounds to the nearest whole cell count.
		int xOff = (int)(searchAreaMultiplier + 0.5f);
		int yOff = (int)(searchAreaMultiplier + 0.5f);
		
		Vector3 snapPoint = gameObject.transform.position;
		Vector2 startPos = GridManager.GetGridPositionFromPosition(ref snapPoint);
		
		float maxMagnitude = searchAreaMultiplier * 2 * (searchAreaMultiplier * 2);
		
		for (int x = -xOff; x <= xOff; x++)
		{
			for (int y = -yOff; y <= yOff; y++)
			{
				Vector2 offset = new Vector2(x, y);
				
				GridSquare gs;
				// The strict limit keeps the search roughly circular: with a multiplier of 2, the
				// corner (2,2) has 8 < 16 and is kept.
				if (offset.sqrMagnitude < maxMagnitude)
				{
					if (GridManager.TryGetSquare(offset + startPos, out gs))
					{
						if (!gs.IsWall)
						{
							alternatives.Add(gs);							
						}
					}
				}
			}
		}
		
		alternatives.Sort(
				delegate(GridSquare g1, GridSquare g2) { 
				// The difference is truncated to an int, so squares whose squared distances differ
				// by less than 1 count as equal.
				return (int) (Vector2.SqrMagnitude(startPos - g1.pos) - Vector2.SqrMagnitude(startPos - g2.pos));
			}
		);
	}
}
