// Stand-in for NGUI's LookAtTarget example: turns its object toward the target at its speed.
using UnityEngine;

public class LookAtTarget : MonoBehaviour
{
	public Transform target;
	public float speed = 8f;

	void LateUpdate()
	{
		if (target == null) return;
		Vector3 direction = target.position - transform.position;
		if (direction != Vector3.zero)
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), Mathf.Clamp01(speed * Time.deltaTime));
	}
}
