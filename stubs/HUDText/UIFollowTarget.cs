// Stand-in for the HUD Text add-on's UIFollowTarget: keeps its object over the target's place on
// the screen, from the game camera's view into the UI camera's space.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
	public HUDText special;

	void LateUpdate()
	{
		if (target == null || gameCamera == null || uiCamera == null) return;
		Vector3 screen = gameCamera.WorldToScreenPoint(target.position);
		screen.z = uiCamera.nearClipPlane;
		transform.position = uiCamera.ScreenToWorldPoint(screen);
	}
}
