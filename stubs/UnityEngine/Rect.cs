// Stand-in for UnityEngine.Rect: a rectangle in GUI space (y runs down).
namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Unity gives xMin as x and xMax as x + width even when width is negative; these sort the
		/// two, so Contains also accepts rects with negative sizes.
		/// </summary>
		public float xMin { get { return System.Math.Min(x, x + width); } }
		public float xMax { get { return System.Math.Max(x, x + width); } }
		public float yMin { get { return System.Math.Min(y, y + height); } }
		public float yMax { get { return System.Math.Max(y, y + height); } }

		public bool Contains(Vector2 point) { return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax; }

		public bool Contains(Vector3 point) { return Contains(new Vector2(point.x, point.y)); }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
