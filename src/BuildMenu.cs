/*
 * Draws a bottom-left build bar with an Open/Close toggle above it. While open, the bar shows one
 * button per ObjectPlacer name, plus Rotate and Cancel while a placement is in progress. The open
 * state starts from, and is written back to, GridManager.TileSelector.tilesActive. Each OnGUI pass
 * sets GUIManager.Active to whether the mouse is over the drawn controls.
 */
using UnityEngine;

public class BuildMenu : MonoBehaviour {

	private ObjectPlacer objPlacer;
	private bool open;

	// Use this for initialization
	void Start () {
		objPlacer = gameObject.GetComponent<ObjectPlacer>();
		// Starts open or closed to match whether grid tiles are already active.
		open = GridManager.TileSelector.tilesActive;
	}

	void OnGUI () {
		// Cleared first so it stays true only when a hover check at the end of this pass succeeds.
		GUIManager.Active = false;

		const int height = 20;
		const int width = 60;
		const int buffer = 10;
		const int buttonHeight = 30;

		if(open) {
			if(GUI.Button(
				new Rect(
					buffer,
					Screen.height - height - buttonHeight - buffer,
					width,
					height
				),
				"Close"
			)) {
				open = false;
				GridManager.TileSelector.tilesActive = false;
				// Closing also aborts any placement in progress.
				objPlacer.Cancel();
			}

			int totalWidth = 0;

			GUI.BeginGroup(new Rect(buffer, Screen.height - height - buffer, 2200 + 10, height));
				int placerOffset = objPlacer.IsPlacing ? 140 : 0;

				// Example: with 3 names and no placement, 0 + 20 + 70*3 = 230; placing adds 140,
				// the two 70-wide slots for Rotate and Cancel.
				totalWidth = placerOffset + 2*buffer + (width + buffer)*objPlacer.names.Length;
				GUI.Box(new Rect(0, 0, totalWidth, height), string.Empty);
				for(int i = 0; i < objPlacer.names.Length; i++) {
					if(GUI.Button(
						new Rect(
							buffer + i*(width + buffer),
							0,
							width,
							height
						),
						objPlacer.names[i]
					)) {
						objPlacer.PlaceObject(i);
					}
				}

				if(objPlacer.IsPlacing) {
					// Placed just after the last name button, at buffer + count*(width+buffer).
					if(GUI.Button(
						new Rect(
							buffer + (objPlacer.names.Length)*(width + buffer),
							0,
							width,
							height
						),
						"Rotate"
					)) {
						objPlacer.Rotate();
					}
					if(GUI.Button(
						new Rect(
							buffer + (objPlacer.names.Length + 1)*(width + buffer),
							0,
							width,
							height
						),
						"Cancel"
					)) {
						objPlacer.Cancel();
					}
				}

			// Given in screen coordinates, not group-local ones, because the mouse point it is
			// tested against is not offset by the group.
			Rect mouseOverRect = new Rect(
				buffer,
				Screen.height - height - buffer,
				totalWidth,
				height
			);

			// Input.mousePosition has its origin at the bottom-left and GUI at the top-left, so y
			// is flipped before mapping through the inverse GUI matrix.
			Vector3 tmpTest = GUI.matrix.inverse.MultiplyPoint3x4(new Vector3(
				Input.mousePosition.x,
				Screen.height - Input.mousePosition.y,
				1
			));

			Rect closeMouseOverRect = new Rect(
				buffer,
				Screen.height - height - buttonHeight - buffer,
				width,
				height
			);
			Vector2 mouse = new Vector2(
				tmpTest.x,
				tmpTest.y
			);

			GUIManager.Active = mouseOverRect.Contains(mouse) || closeMouseOverRect.Contains(mouse);

			GUI.EndGroup();
		} else {
			if(GUI.Button(
				new Rect(
					buffer,
					Screen.height - height - buttonHeight - buffer,
					width,
					height
				),
				"Open"
			)) {
				open = true;
				GridManager.TileSelector.tilesActive = true;
			}

			Rect openMouseOverRect = new Rect(
				buffer,
				Screen.height - height - buttonHeight - buffer,
				width,
				height
			);

			Vector3 tmpTestOpen = GUI.matrix.inverse.MultiplyPoint3x4(new Vector3(
				Input.mousePosition.x,
				Screen.height - Input.mousePosition.y,
				1
			));

			// Only the Open button's area counts as hovered while the bar is closed.
			GUIManager.Active = openMouseOverRect.Contains(new Vector2(
				tmpTestOpen.x,
				tmpTestOpen.y
			));
		}
	}
}
