// Stand-in for UnityEngine.Ray and RaycastHit: a ray with a normalized direction, and what a cast
// along it hit.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 directionField;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			directionField = direction.normalized;
		}

		public Vector3 origin;

		public Vector3 direction
		{
			get { return directionField; }
			set { directionField = value.normalized; }
		}

		public Vector3 GetPoint(float distance) { return origin + directionField * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
}
