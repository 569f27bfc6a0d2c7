// Stand-in for UnityEngine.Rigidbody: velocity integrated with gravity each frame unless the body
// is kinematic or asleep.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		Vector3 velocityField;
		bool sleeping;

		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1f;

		public Vector3 velocity
		{
			get { return velocityField; }
			set { velocityField = value; sleeping = false; }
		}

		public void Sleep()
		{
			sleeping = true;
			velocityField = Vector3.zero;
		}

		public bool IsSleeping() { return sleeping; }

		public void WakeUp() { sleeping = false; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			float dt = Time.deltaTime > 0f ? Time.deltaTime : 0.02f;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * dt; break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping || destroyed || !gameObject.activeInHierarchy) return;
			if (useGravity) velocityField += Physics.gravity * dt;
			transform.position += velocityField * dt;
		}
	}
}
