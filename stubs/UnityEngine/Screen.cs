// Stand-in for UnityEngine.Screen: the device's screen as the host sets it (size, display
// resolution, dpi), the rotation flags and orientation, and SetResolution.
namespace UnityEngine
{
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static float dpi { get; internal set; }
		public static Resolution currentResolution { get; internal set; }
		public static bool fullScreen { get; internal set; }
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
		public static ScreenOrientation orientation = ScreenOrientation.Unknown;
		public static int sleepTimeout;
		public static bool lockCursor;

		/// <summary>
		/// Width and height change at once here, while Unity applies a resolution switch only when
		/// the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		internal static void Reset()
		{
			SetResolution(1280, 720, false);
			currentResolution = new Resolution { width = 1280, height = 720, refreshRate = 60 };
			dpi = 0f;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
			orientation = ScreenOrientation.Unknown;
			sleepTimeout = 0;
			lockCursor = false;
		}
	}
}
