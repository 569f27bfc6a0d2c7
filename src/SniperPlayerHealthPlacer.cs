using UnityEngine;

public class SniperPlayerHealthPlacer : MonoBehaviour {
	
	public static SniperPlayerHealthPlacer activePlacement = null;
	
	// Use this for initialization
	void Awake () {
		// Each Awake overwrites the static, so the most recently awakened placer is the one other
		// code sees.
		activePlacement = this;
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
