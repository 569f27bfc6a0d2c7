using UnityEngine;

public class OnTimeOut : MonoBehaviour {
    // After this time, the deactivate gameobject
    // will be deactivated
    public float timeout = 1f;

    // The object to be deactivated
    public GameObject deactivate;

    // Current timeout
    private float cTimeout;

	// Use this for initialization
	void Start () {
        cTimeout = timeout;
	}
	
	// Update is called once per frame
	void Update () {
        cTimeout -= Time.deltaTime;

        if(cTimeout <= 0f) {
            // Restarts the countdown, so the object is switched off again every timeout seconds
            // while this runs.
            cTimeout = timeout;

            deactivate.SetActive(false);
        }
	}
}
