// Stand-in for UnityEngine's navigation: the whole ground is walkable except where an enabled
// carving NavMeshObstacle cuts a hole; an enabled agent walks straight to its destination at its
// speed (one step each frame) and stops within its stopping distance.
using System.Linq;

namespace UnityEngine
{
	public struct NavMeshHit
	{
		public Vector3 position;
		public bool hit;
	}

	public class NavMeshObstacle : Behaviour
	{
		public Vector3 center;
		public float radius = 0.5f;
		public bool carving = true;

		internal bool Covers(Vector3 point)
		{
			if (!carving || !isActiveAndEnabled) return false;
			Vector3 offset = point - transform.TransformPoint(center);
			offset.y = 0f;
			return offset.magnitude < radius;
		}
	}

	public static class NavMesh
	{
		/// <summary>The point itself, unless it lies in a hole cut by an obstacle.</summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			bool walkable = !Engine.objects.ToArray().SelectMany(go => go.components.OfType<NavMeshObstacle>()).Any(o => o.Covers(sourcePosition));
			hit = new NavMeshHit { position = walkable ? sourcePosition : Vector3.zero, hit = walkable };
			return walkable;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 destination;
		bool pathField;

		public float speed = 3.5f;
		public float stoppingDistance;

		public new bool enabled
		{
			get { return base.enabled; }
			set
			{
				base.enabled = value;
				if (!value) pathField = false;
			}
		}

		public bool hasPath { get { return pathField; } }

		public bool pathPending { get { return false; } }

		public float remainingDistance { get { return pathField ? Vector3.Distance(transform.position, destination) : 0f; } }

		/// <summary>False when the agent is not active or the point is not on the navmesh.</summary>
		public bool SetDestination(Vector3 target)
		{
			if (!isActiveAndEnabled || !NavMesh.SamplePosition(target, out NavMeshHit hit, 0f, -1)) return false;
			destination = target;
			pathField = true;
			return true;
		}

		public void Move(Vector3 offset) { transform.position += offset; }

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				foreach (NavMeshAgent agent in go.components.OfType<NavMeshAgent>())
					if (agent.pathField && agent.isActiveAndEnabled && agent.remainingDistance > agent.stoppingDistance)
						agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.destination,
							Mathf.Min(agent.speed * dt, agent.remainingDistance - agent.stoppingDistance));
		}
	}
}
