using UnityEngine;

//DEATH STATE PROCESSING
public class FSMDeathStateInput : MonoBehaviour {
    /// <summary>
    /// Start and Update are empty, so this component does nothing.
    /// </summary>
    private void Start() {
	}

	//Update is called once per frame
	private void Update() {
	}
}
