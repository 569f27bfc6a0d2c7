/*
 * Keeps an ordered list of path nodes and a current index, cPos. When the end is reached,
 * PathCompleted reverses the list for Patrol, rewinds to the start for Circle, and does nothing
 * for Single.
 */
using UnityEngine;
using System.Collections.Generic;

public class FollowSearchPath {

	public enum Behaviour
	{
		Single,
		Patrol,
		Circle
	}

	public int cPos;
	public List<SearchPathNode> pathPositions = new List<SearchPathNode>();
	public Behaviour behvaiour;
	public float acceptanceDistance = Globals.GridSpacing * 2f;

	public void PathCompleted()
	{
		switch (behvaiour)
		{
			case (Behaviour.Patrol):
			{
				ReversePath();
				break;
			}
			case (Behaviour.Circle):
			{
				ResetPath();
				break;
			}
		}
	}

	public void ReversePath()
	{
		pathPositions.Reverse();
		// After reversing, index 0 holds the node just reached, so resuming at 1 avoids targeting
		// it again.
		cPos = 1;
	}

	public void ResetPath()
	{
		cPos = 0;
	}

	public FollowSearchPath Copy()
	{
		FollowSearchPath temp = new FollowSearchPath();
		temp.acceptanceDistance = this.acceptanceDistance;
		temp.behvaiour = this.behvaiour;
		temp.cPos = 0;
		// The node references go into a new list, so reversing the copy leaves the source's order
		// untouched.
		temp.pathPositions.AddRange(this.pathPositions);
		return temp;
	}
}
