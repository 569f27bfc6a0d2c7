// Stand-in for NGUI's UICamera: the state of the touch being handled (position and movement), the
// last ray hit and the camera that saw it. The host sends NGUI's messages (OnClick, OnPress,
// OnDrag, OnDrop) itself and sets these fields as NGUI would before it does.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
	}

	public static MouseOrTouch currentTouch;
	public static RaycastHit lastHit;
	public static Camera currentCamera;

	static UICamera() { Host.Resetting += () => { currentTouch = null; lastHit = new RaycastHit(); currentCamera = null; }; }
}
