using UnityEngine;

public class EconomyPrice : EconomyModifier {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
