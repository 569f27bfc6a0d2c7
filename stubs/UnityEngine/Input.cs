// Stand-in for UnityEngine.Input: keys, mouse and axes as the host sets them before a frame. A key
// or button pressed or released before a frame is "down" or "up" for that frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	/// <summary>The device's gyroscope as the host sets it.</summary>
	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
		public Vector3 rotationRate;
		public Vector3 rotationRateUnbiased;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Input
	{
		public static DeviceOrientation deviceOrientation { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static Gyroscope gyro { get; private set; } = new Gyroscope();
		internal static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; internal set; }

		internal static void Set(KeyCode key, bool pressed)
		{
			if (pressed == held.Contains(key)) return;
			if (pressed) { held.Add(key); down.Add(key); }
			else { held.Remove(key); up.Add(key); }
		}

		internal static void EndOfFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			axes.Clear();
			EndOfFrame();
			mousePosition = Vector3.zero;
			deviceOrientation = DeviceOrientation.Unknown;
			acceleration = Vector3.zero;
			gyro = new Gyroscope();
			touches = new Touch[0];
			Cursor.visible = true;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>
		/// An axis name the host never set returns 0 in this stub, whereas Unity throws an
		/// ArgumentException for an axis not defined in the input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
	}
}
