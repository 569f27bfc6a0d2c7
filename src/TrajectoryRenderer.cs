using UnityEngine;

public class TrajectoryRenderer : MonoBehaviour {
    // The object the trajectory starts from.
    public GameObject start;

    // The position the projection will attempt to highlight
    public Vector3 target;

    // The time increments to show, from start to max.
    public float timeSteps = 0.01f;
    public float maxTime = 1f;

    public float force = 100f;

    // The distance between ball and target
    [HideInInspector]
    public float totalDistance;

    // Used if target is too close
    public float minimumMagnitude = 2.5f;

    // The required force the start transform must
    // achieve.
    Vector3 forceReq;

	// Use this for initialization
	void Start () {}

    // Public get accessor
    public Vector3 ForcedRequired {
        get {
            return forceReq;
        }
    }

    // Calculates ballistic trajectory
    public Vector3 BallisticVel(Vector3 target, Transform start, float minimumMagnitude) {
        // If it's closer than allowed, push it further.
        if((target - start.position).magnitude < minimumMagnitude) {
           // Moves the target along the same direction to exactly minimumMagnitude away. A target
           // on the start has no direction and stays there.
           target = start.position + (target - start.position).normalized * minimumMagnitude;
        }

        // Gets distance, horizontal
        Vector3 direction = (target - start.position);

        float yOffset = direction.y;

        // Keep the horizontal offset, then set y to its length for a 45 degree launch.
        direction.y = 0;
        float mag = direction.magnitude;

        // Horizontal distance only.
        totalDistance = mag;
        direction.y = mag;
        // Height difference added to range: 10 across and 2 up gives 12, so speed is sqrt(12 *
        // 9.81) ≈ 10.85.
        mag += yOffset;

        float speed = Mathf.Sqrt(mag * Physics.gravity.magnitude);

        return speed * direction.normalized;
    }

    // Calculates required velocity / force to reach target
    public void Calculate() {
        forceReq = BallisticVel(target, start.transform, minimumMagnitude);
    }

    void Update() {
        Calculate();
        PlotTrajectory(start.transform.position, forceReq, timeSteps, maxTime);
    }
    
    // Return the position at time
    public Vector3 PlotTrajectoryAtTime(Vector3 start, Vector3 startVelocity, float time) {
        // Closed-form position under gravity only, with no drag.
        return start + startVelocity*time + Physics.gravity*time*time*0.5f;   
    }
     
    // Draws the trajectory until maxTime or until it hits something
    public void  PlotTrajectory(Vector3 start, Vector3 startVelocity, float timestep, float maxTime)  {
        Vector3 previous = start;
        // The floor keeps t growing so the loop always ends.
        timestep         = Mathf.Max(timestep, 0.01f);
     
        for(int i = 1; ; i++) {
             float t                 = timestep * i;         
             if(t > maxTime) break;       
             Vector3 pos             = PlotTrajectoryAtTime(start, startVelocity, t);          
             // Stops before drawing the first segment that crosses a collider.
             if(Physics.Linecast(previous, pos)) break;  
             Debug.DrawLine(previous, pos, Color.red);    
             previous                = pos;     
        }    
    }
}
