// Not engine API: the host's side of the engine stand-in, for the example and the tests. It runs
// frames, clears the scene and the engine's statics, registers what each level holds, and sets
// what a device would report.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<string> log = new List<string>();

		/// <summary>Raised by Reset, so that stand-ins with static state clear it.</summary>
		public static event Action Resetting;

		/// <summary>Every message logged through Debug since the last Reset.</summary>
		public static IReadOnlyList<string> Log { get { return log; } }

		public static bool QuitRequested { get { return Application.quitRequested; } }

		public static int PrefsSaves { get { return PlayerPrefs.saves; } }

		/// <summary>Runs one frame of the given length.</summary>
		public static void Step(float deltaTime = 1f / 30f)
		{
			Time.Advance(deltaTime);
			Engine.Frame();
			Input.EndOfFrame();
		}

		public static void Steps(int frames, float deltaTime = 1f / 30f)
		{
			for (int i = 0; i < frames; i++) Step(deltaTime);
		}

		/// <summary>Clears the scene and the engine's state; what was in the scene compares equal to null.</summary>
		public static void Reset()
		{
			Engine.Clear();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			PlayerPrefs.values.Clear();
			PlayerPrefs.saves = 0;
			log.Clear();
			GUI.drawn.Clear();
			GUI.color = Color.white;
			GUI.depth = 0;
			GUI.matrix = Matrix4x4.identity;
			Resetting?.Invoke();
		}

		/// <summary>Adds a level to the build list; build, if given, creates what the level holds when it loads.</summary>
		public static int AddLevel(string name, Action build = null)
		{
			Application.levels.Add(name);
			if (build != null) Application.builders[name] = build;
			return Application.levels.Count - 1;
		}

		public static bool IsEditor { set { Application.isEditor = value; } }

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>The display's own resolution and dpi (0 when unknown).</summary>
		public static void SetDisplay(int width, int height, float dpi)
		{
			Screen.currentResolution = new Resolution { width = width, height = height, refreshRate = 60 };
			Screen.dpi = dpi;
		}

		public static void SetDeviceOrientation(DeviceOrientation orientation) { Input.deviceOrientation = orientation; }

		/// <summary>What the immediate-mode GUI drew in the last frame.</summary>
		public static IReadOnlyList<(string kind, Rect rect, string text, Texture texture, Color color)> Drawn { get { return GUI.drawn; } }

		/// <summary>The touches on the screen during the next frames (none when empty).</summary>
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

		public static void SetKey(KeyCode key, bool pressed) { Input.Set(key, pressed); }

		public static void SetMouseButton(int button, bool pressed) { Input.Set(KeyCode.Mouse0 + button, pressed); }

		public static void SetMousePosition(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
	}
}
