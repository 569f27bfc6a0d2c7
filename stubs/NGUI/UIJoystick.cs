// Stand-in for the UIJoystick add-on of NGUI: an on-screen stick. A press puts the finger down,
// drags move it (accumulated while accumulatedDelta is set), a release lets it go.
using UnityEngine;

public class UIJoystick : MonoBehaviour
{
	bool fingerDown;

	public Vector2 deltaMove;
	public bool accumulatedDelta;

	public bool IsFingerDown() { return fingerDown; }

	void OnPress(bool pressed)
	{
		fingerDown = pressed;
		deltaMove = Vector2.zero;
	}

	void OnDrag(Vector2 delta) { deltaMove = accumulatedDelta ? deltaMove + delta : delta; }
}
