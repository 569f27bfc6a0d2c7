// Stand-in for UnityEngine.Random: a generator with the engine's ranges.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// Unity's value can return 1, but this draws from NextDouble, which excludes 1;
		/// Range(float) below draws the same way.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }

		// Floats include max; ints exclude it.
		public static float Range(float min, float max) { return min + (max - min) * (float)generator.NextDouble(); }

		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

		public static float RandomRange(float min, float max) { return Range(min, max); }

		public static int RandomRange(int min, int max) { return Range(min, max); }

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = Range(0f, 2f * Mathf.PI), radius = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
			}
		}
	}
}
