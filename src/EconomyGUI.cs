/*
 * Draws the resource bar in the screen's top-right corner, with one amount label and icon per
 * entry in resourceTextures. Entries are placed leftward from the right edge. A first pass only
 * measures the total width and height, so the background can be drawn behind everything. A second
 * pass draws each amount from EconomyManager.Manager.resourceAmount, followed by its icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class EconomyGUI : MonoBehaviour {

	public Texture resourcesBackground;
	
	/// <summary>
	/// Holds the width reserved for each amount label. This list, resourceTextureSize and
	/// resourceAmount are indexed in step, and resourceTextures.Count decides how many entries are
	/// read from each.
	/// </summary>
	public List<float> textSpaceBetween = new List<float>();
	public List<Vector2> resourceTextureSize = new List<Vector2>();
	public List<Texture> resourceTextures = new List<Texture>();
	public float textHeight = 20;
	public float textTopOffset = 4;
	public float iconTextDistance = 5;
	public Vector2 backgroundBorders = new Vector2(4, 4);
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI()
	{
		int storedGUIDepth = GUI.depth;
		GUI.depth = 1500;
		Vector2 topRight = new Vector2(Screen.width, 0);
		// Holds a negative offset from the right edge, so it becomes more negative as entries are
		// added.
		float runningSize = 0;
		float backHeight = 0;
		for(int i = 0; i < resourceTextures.Count; i++)
		{
			runningSize += -textSpaceBetween[i];
			runningSize += -resourceTextureSize[i].x - iconTextDistance;
			backHeight = Mathf.Max(backHeight, topRight.y + textTopOffset + backgroundBorders.y + textHeight);
			backHeight = Mathf.Max(backHeight, topRight.y + backgroundBorders.y + resourceTextureSize[i].y);
		}
		// Example: two entries with a label width of 40, an icon width of 20, iconTextDistance 5
		// and borders of 4 give a runningSize of -130. The background then starts at
		// Screen.width-138 and is 134 wide.
		GUI.DrawTexture(new Rect(topRight.x + runningSize - 2 * backgroundBorders.x, topRight.y, -runningSize + backgroundBorders.x, backHeight + backgroundBorders.y), resourcesBackground);
		
		runningSize = 0f;
		for(int i = 0; i < resourceTextures.Count; i++)
		{
			runningSize += -textSpaceBetween[i];
			GUI.Label(new Rect(topRight.x + runningSize, 
							topRight.y + textTopOffset + backgroundBorders.y,
							textSpaceBetween[i],
							textHeight),
							EconomyManager.Manager.resourceAmount[i].ToString(),
							GUIStyle.none);
			backHeight = Mathf.Max(backHeight, topRight.y + textTopOffset + backgroundBorders.y + textHeight);
			// The icon is placed left of its label, with a gap of iconTextDistance between them.
			runningSize += -resourceTextureSize[i].x - iconTextDistance;
			GUI.DrawTexture(new Rect(topRight.x + runningSize, 
						topRight.y + backgroundBorders.y,
						resourceTextureSize[i].x,
						resourceTextureSize[i].y), resourceTextures[i]);
			backHeight = Mathf.Max(backHeight, topRight.y + backgroundBorders.y + resourceTextureSize[i].y);
		}
		GUI.color = Color.white;
		
		// Restores the depth that was saved on entry, so other GUI code keeps its own depth.
		GUI.depth = storedGUIDepth;
	}
}
