// Stand-in for UnityEngine.NavMeshAgent: an agent on flat ground; Move shifts it at once.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		public void Move(Vector3 offset) { transform.position += offset; }
	}
}
