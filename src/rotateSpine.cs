using UnityEngine;

public class rotateSpine : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Setting the angles in both Update and LateUpdate reapplies them after animation has
		// posed the bone.
		gameObject.transform.eulerAngles = new Vector3(284,-372,-345);
	}
	
	void LateUpdate() {
		gameObject.transform.eulerAngles = new Vector3(284, -372, -345);
	}
}
