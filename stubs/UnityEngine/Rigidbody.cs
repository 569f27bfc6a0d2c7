// Stand-in for UnityEngine.Rigidbody: velocity integrated with gravity each frame unless the body
// is kinematic or asleep; a moving body with a solid collider stops where it meets another solid
// collider (no bounce), and its spin is kept but not simulated.
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		Vector3 velocityField;
		bool sleeping;

		public Vector3 angularVelocity;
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

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			angularVelocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque / (mode == ForceMode.Impulse ? mass : 1f) : torque * Time.deltaTime;
		}

		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping || destroyed || !gameObject.activeInHierarchy) return;
			if (useGravity) velocityField += Physics.gravity * dt;
			Vector3 step = velocityField * dt;
			Collider own = GetComponentsInChildren<Collider>().FirstOrDefault(c => c.Live && !c.isTrigger);
			if (own != null && step != Vector3.zero)
			{
				// How far the body reaches ahead of its centre, then a cast of the move against the
				// other solid colliders.
				Vector3 center = own.WorldCenter, direction = step.normalized;
				float reach = 1000f - own.Cast(new Ray(center + direction * 1000f, -direction));
				Ray move = new Ray(center, direction);
				foreach (RaycastHit hit in Physics.RaycastAll(move, step.magnitude + reach))
				{
					if (hit.collider.isTrigger || hit.collider.transform.IsChildOf(transform) || transform.IsChildOf(hit.collider.transform)) continue;
					transform.position += direction * Mathf.Max(0f, hit.distance - reach);
					velocityField = Vector3.zero;
					return;
				}
			}
			transform.position += step;
		}
	}
}
