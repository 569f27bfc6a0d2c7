using UnityEngine;

public class MouseRts : MonoBehaviour {

	
	public int LevelArea = 100;
	public int[] ZoomLevels;
	public int currentZoomLevel;
	
	
	public int ScrollArea = 25;
	public int ScrollSpeed = 25;
	public int DragSpeed = 100;
	public int ZoomSpeed = 25;
	public int ZoomMin = 20;
	public int ZoomMax = 100;
	
	public int PanSpeed = 50;
	public int PanAngleMin = 25;
	public int PanAngleMax = 80;
	
	
	private Vector3 cameraVelocity = Vector2.zero;	// camera velocity in spring simulation
	private Vector3 desiredPosition;				// where drama belongs
	

	public float Stiffness = 40.0f; 
    public float Damping = 400.0f; 
    public float Mass = 100;
	
	void SetCameraLevel() {
		// Assumes the camera looks downward, because a forward.y of zero would divide by zero
		// here.
		Vector3 point = Camera.main.transform.position + (Camera.main.transform.forward * (-Camera.main.transform.position.y / Camera.main.transform.forward.y));// returns point camera is looking at, on the ground
		point.y = 0;
		// Backs off along the view direction, so a ZoomLevels entry of 40 puts the camera 40 units
		// from the ground point.
		point -= GetComponent<Camera>().transform.forward * (ZoomLevels[currentZoomLevel]);
		Camera.main.transform.position = point;
		desiredPosition = point;
	}
	
	void Start () {
		desiredPosition = GetComponent<Camera>().transform.position;
		SetCameraLevel(); // do once to start
	}

	void Update () {
		Vector3 dragDir = Vector3.zero;
		
		// Zooming scroll
		float wheel = Input.GetAxis("Mouse ScrollWheel");
		// Wheel up steps toward index 0 and wheel down toward the last, so currentZoomLevel stays
		// inside ZoomLevels.
		if(wheel>0 && currentZoomLevel>0) {
			currentZoomLevel--;
			SetCameraLevel();
		}
		else if (wheel<0&&(currentZoomLevel+1)<ZoomLevels.Length) {
			currentZoomLevel++;
			SetCameraLevel();
		}
		
		//mouse panning click and drag
		dragDir += new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
        if (Input.GetMouseButton(1) ) 
        {				
			Vector3 the_right = Vector3.Cross(GetComponent<Camera>().transform.up, GetComponent<Camera>().transform.forward);
			the_right.y = 0;
			
			Vector3 the_flat_forward = GetComponent<Camera>().transform.forward;
			the_flat_forward.y = 0;
			
			dragDir += (the_right * Input.GetAxis("Mouse X") * DragSpeed + the_flat_forward * Input.GetAxis("Mouse Y") * DragSpeed) * Time.deltaTime;
        }

		// PAN CODE
		desiredPosition += dragDir;
	 

        // current drama position 
		Vector3 drama = (transform.position) - desiredPosition;

		// drama acceleration due to DampedSpring 
		Vector3 acceleration = -Stiffness * drama - Damping * cameraVelocity;
		
		// With the defaults, 1 unit off and at rest gives -40 / 100 = -0.4, so velocity changes by
		// -0.012 per 30 ms step.
		Vector3 the_force = acceleration / Mass;

		// time integration adapted for time step (max 30 milliseconds) 
		float delta_time =  Time.deltaTime;
		// Capping the step keeps one slow frame from giving the spring a large velocity jump.
		if (delta_time > 0.03f)
		{ delta_time = 0.03f; }
		
		cameraVelocity += the_force * delta_time;
		
		// the result is displacement in one physics cycle 
		transform.position += cameraVelocity;
	}
}
