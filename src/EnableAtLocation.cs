using UnityEngine;

/// <summary>
/// Carries no behaviour: Start and Update are empty, so attaching it changes nothing.
/// </summary>
public class EnableAtLocation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
