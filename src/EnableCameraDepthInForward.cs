/*
 * Turns on the camera's depth texture at start if it has no depth texture mode set.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {
	// Use this for initialization
	void Start () {	
		Set();
	}
	void Set () {
		if( GetComponent<Camera>().depthTextureMode == DepthTextureMode.None ) 
			GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
	}
}
