// Stand-in for UnityEngine's colliders: sphere, box and capsule shapes in the world, with the
// closest point to a position and ray casts against them.
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal float ScaledRadius(float radius)
		{
			Vector3 s = transform.lossyScale;
			return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		/// <summary>The point of the collider nearest to position (position itself when inside).</summary>
		public abstract Vector3 ClosestPoint(Vector3 position);

		internal abstract Vector3 WorldCenter { get; }

		/// <summary>The distance along the ray to the surface, or a negative value for a miss.</summary>
		internal abstract float Cast(Ray ray);

		internal abstract Vector3 Normal(Vector3 surfacePoint);

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float distance = Live ? Cast(ray) : -1f;
			hitInfo = new RaycastHit();
			if (distance < 0f || distance > maxDistance) return false;
			hitInfo.collider = this;
			hitInfo.distance = distance;
			hitInfo.point = ray.GetPoint(distance);
			hitInfo.normal = Normal(hitInfo.point);
			return true;
		}

		// In double: rays start far away (a ground is sampled from far above), where float loses the radius.
		internal static double Dot(Vector3 a, Vector3 b) { return (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z; }

		// Distance along the ray into a sphere from outside it, or -1.
		internal static float CastSphere(Ray ray, Vector3 center, float radius)
		{
			Vector3 oc = ray.origin - center;
			double b = Dot(oc, ray.direction), c = Dot(oc, oc) - (double)radius * radius, h = b * b - c;
			if (c < 0 || h < 0) return -1f;
			double t = -b - Math.Sqrt(h);
			return t >= 0 ? (float)t : -1f;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		public override Vector3 ClosestPoint(Vector3 position)
		{
			Vector3 c = WorldCenter, offset = position - c;
			float r = ScaledRadius(radius);
			return offset.magnitude <= r ? position : c + offset.normalized * r;
		}

		internal override float Cast(Ray ray) { return CastSphere(ray, WorldCenter, ScaledRadius(radius)); }

		internal override Vector3 Normal(Vector3 surfacePoint) { return (surfacePoint - WorldCenter).normalized; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		public override Vector3 ClosestPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position) - center;
			for (int i = 0; i < 3; i++) local[i] = Mathf.Clamp(local[i], -size[i] / 2f, size[i] / 2f);
			return transform.TransformPoint(local + center);
		}

		// Slab test in the box's own space, where the ray's parameter stays the world distance.
		internal override float Cast(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float half = size[i] / 2f;
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (Math.Abs(o[i]) > half) return -1f;
					continue;
				}
				float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0f ? near : -1f;
		}

		internal override Vector3 Normal(Vector3 surfacePoint)
		{
			Vector3 local = transform.InverseTransformPoint(surfacePoint) - center, face = Vector3.zero;
			int axis = 0;
			for (int i = 1; i < 3; i++)
				if (Math.Abs(local[i]) / size[i] > Math.Abs(local[axis]) / size[axis]) axis = i;
			face[axis] = Math.Sign(local[axis]);
			return transform.TransformDirection(face);
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		void Segment(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 axis = Vector3.zero;
			axis[direction] = Math.Max(0f, height / 2f - radius);
			a = transform.TransformPoint(center - axis);
			b = transform.TransformPoint(center + axis);
			// The radius is scaled by the largest of all three axes here, whereas Unity scales a
			// capsule's radius by the largest of the two axes across its direction.
			r = ScaledRadius(radius);
		}

		static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 ab = b - a;
			float len = ab.sqrMagnitude;
			return len < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
		}

		public override Vector3 ClosestPoint(Vector3 position)
		{
			Segment(out Vector3 a, out Vector3 b, out float r);
			Vector3 q = OnSegment(a, b, position), offset = position - q;
			return offset.magnitude <= r ? position : q + offset.normalized * r;
		}

		internal override float Cast(Ray ray)
		{
			Segment(out Vector3 a, out Vector3 b, out float r);
			if ((ClosestPoint(ray.origin) - ray.origin).sqrMagnitude < 1e-12f) return -1f;
			Vector3 ba = b - a, oa = ray.origin - a;
			double baba = Dot(ba, ba), bard = Dot(ba, ray.direction), baoa = Dot(ba, oa);
			double k2 = baba - bard * bard, k1 = baba * Dot(oa, ray.direction) - baoa * bard;
			double k0 = baba * Dot(oa, oa) - baoa * baoa - (double)r * r * baba, h = k1 * k1 - k2 * k0;
			if (h >= 0 && k2 > 1e-9)
			{
				double t = (-k1 - Math.Sqrt(h)) / k2, y = baoa + t * bard;
				if (t >= 0 && y > 0 && y < baba) return (float)t;
			}
			float ta = CastSphere(ray, a, r), tb = CastSphere(ray, b, r);
			return ta < 0f ? tb : tb < 0f ? ta : Math.Min(ta, tb);
		}

		internal override Vector3 Normal(Vector3 surfacePoint)
		{
			Segment(out Vector3 a, out Vector3 b, out float r);
			return (surfacePoint - OnSegment(a, b, surfacePoint)).normalized;
		}
	}
}
