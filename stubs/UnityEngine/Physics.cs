// Stand-in for UnityEngine.Physics: each frame moves the rigidbodies and sends OnTriggerEnter and
// OnTriggerExit as colliders start or stop overlapping a trigger; ray casts against the enabled
// colliders of active objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Physics() { Host.Resetting += () => { touching.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }; }

		static IEnumerable<Collider> Colliders()
		{
			return Engine.objects.ToArray().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.Live);
		}

		// Alternating projections between two convex shapes meet at a common point when they overlap.
		static bool Overlap(Collider a, Collider b)
		{
			Vector3 p = b.WorldCenter;
			for (int i = 0; i < 24; i++)
			{
				Vector3 pa = a.ClosestPoint(p), pb = b.ClosestPoint(pa);
				if ((pa - pb).sqrMagnitude < 1e-8f) return true;
				if ((pb - p).sqrMagnitude < 1e-12f) return false;
				p = pb;
			}
			return false;
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.objects.ToArray().SelectMany(go => go.components.OfType<Rigidbody>()).ToArray())
				body.Integrate(dt);
			Collider[] all = Colliders().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			// Any pair with a trigger on two different objects counts here; Unity also needs a
			// Rigidbody on one of them before sending trigger messages.
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
						now.Add((all[i], all[j]));
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) Send(pair, "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
				if (pair.Item1.Live && pair.Item2.Live) Send(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send((Collider, Collider) pair, string message)
		{
			// Disabled behaviours get no message here, although Unity sends trigger messages to
			// disabled MonoBehaviours too.
			foreach (MonoBehaviour b in pair.Item1.gameObject.GetComponents<MonoBehaviour>()) if (b.isActiveAndEnabled) Engine.Call(b, message, pair.Item2);
			foreach (MonoBehaviour b in pair.Item2.gameObject.GetComponents<MonoBehaviour>()) if (b.isActiveAndEnabled) Engine.Call(b, message, pair.Item1);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
				if (c.Raycast(ray, out RaycastHit hit, maxDistance)) hits.Add(hit);
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
		}

		public static bool Linecast(Vector3 start, Vector3 end)
		{
			return Linecast(start, end, out RaycastHit hit);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end));
		}
	}
}
