using UnityEngine;

public class SniperUnlockables : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Has no body; calling it has no effect.
	/// </summary>
	public void Unlock(){
	}
}
