using UnityEngine;

public class GUIManager : MonoBehaviour {
	/// <summary>
	/// Static flag shared across scripts; true while the mouse is over the build menu.
	/// </summary>
	public static bool Active = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LateUpdate() {
	}
}
