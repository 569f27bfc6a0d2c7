// Stand-in for UnityEngine's immediate-mode GUI: nothing is drawn, but each Label, Box and
// DrawTexture is recorded for the host to read, and a Button reports a click when the host's
// mouse button went down this frame inside it (GUI y runs down from the top of the screen).
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public static class GUI
	{
		internal static readonly List<(string kind, Rect rect, string text, Texture texture, Color color)> drawn =
			new List<(string, Rect, string, Texture, Color)>();
		static readonly Stack<Vector2> groups = new Stack<Vector2>();

		public static Color color = Color.white;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		internal static void BeginFrame()
		{
			drawn.Clear();
			groups.Clear();
		}

		static Rect Place(Rect r)
		{
			foreach (Vector2 offset in groups) { r.x += offset.x; r.y += offset.y; }
			return r;
		}

		static void Record(string kind, Rect r, string text, Texture texture) { drawn.Add((kind, Place(r), text, texture, color)); }

		public static void Label(Rect position, string text) { Record("Label", position, text, null); }

		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null); }

		public static void Box(Rect position, string text) { Record("Box", position, text, null); }

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, null, image); }

		public static bool Button(Rect position, string text)
		{
			Record("Button", position, text, null);
			if (!Input.GetMouseButtonDown(0)) return false;
			Vector3 mouse = matrix.inverse.MultiplyPoint3x4(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0f));
			return Place(position).Contains(mouse);
		}

		public static void BeginGroup(Rect position) { groups.Push(new Vector2(position.x, position.y)); }

		public static void EndGroup() { groups.Pop(); }
	}
}
