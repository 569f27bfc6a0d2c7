using UnityEngine;

/// <summary>
/// Follows the device's gyroscope while attached: its transform takes the device's attitude, and
/// xChange and yChange are the turn rates (degrees per second) around the vertical and the
/// sideways axis.
/// </summary>
public class JEGyroController : MonoBehaviour
{
	public float xChange;
	public float yChange;
	bool gyroActive;

	public bool GyroActive
	{
		get { return gyroActive; }
	}

	public void AttachGyro()
	{
		Input.gyro.enabled = true;
		gyroActive = true;
		Update();
	}

	public void DetachGyro()
	{
		gyroActive = false;
		xChange = yChange = 0.0f;
	}

	void Update()
	{
		if (!gyroActive)
			return;
		transform.localRotation = Input.gyro.attitude;
		xChange = Input.gyro.rotationRateUnbiased.y * Mathf.Rad2Deg;
		yChange = Input.gyro.rotationRateUnbiased.x * Mathf.Rad2Deg;
	}
}
