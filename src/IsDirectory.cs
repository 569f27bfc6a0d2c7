using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it only marks a game object with this component type.
/// </summary>
public class IsDirectory : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
