// Stand-in for UnityEngine.Plane: a plane by its normal and a point on it.
namespace UnityEngine
{
	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(normal, point) + distance; }

		public bool SameSide(Vector3 a, Vector3 b) { return GetDistanceToPoint(a) > 0f == GetDistanceToPoint(b) > 0f; }

		/// <summary>Where the ray meets the plane; false when it runs parallel or away from it.</summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float d = Vector3.Dot(ray.direction, normal);
			if (System.Math.Abs(d) < 1e-9f) { enter = 0f; return false; }
			enter = -GetDistanceToPoint(ray.origin) / d;
			return enter > 0f;
		}
	}
}
