using UnityEngine;

/// <summary>
/// Empty placeholder camera component.
/// </summary>
public class SniperCamera : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
}
