using UnityEngine;

/// <summary>
/// Switches between NavMeshAgent while moving and NavMeshObstacle while standing so stationary
/// characters carve the mesh.
/// </summary>
public class JENPCUnityNavMeshAgent : IJEMovement {

    [HideInInspector]
    public Vector3 deltaPosition = Vector3.zero;
    public float pathEndThreshold = 0.1f;

    public NavMeshAgent agent;

    public NavMeshObstacle obstacleOnStationary;

    private Vector3 lastPosition;

    public float activeSpeed;

    public Vector3 target;
    private bool moving = false;

    private bool hasPath = false;
    private bool hasTriggeredFinished = true;


    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        obstacleOnStationary = GetComponent<NavMeshObstacle>();
        // Starts as an obstacle until a goal is set.
        OnArrival();
        
        lastPosition = gameObject.transform.position;
    }

    void Update()
    {
        deltaPosition = gameObject.transform.position - lastPosition;

        // Speed measured from actual displacement, e.g. 0.05 units in a 0.02 s frame gives 2.5;
        // a paused frame (no time passed) gives 0.
        activeSpeed = Time.deltaTime > 0f ? Vector3.Distance(gameObject.transform.position, lastPosition) / Time.deltaTime : 0f;

        lastPosition = gameObject.transform.position;

        EndOfPath();
    }

    public void OnArrival()
    {
        agent.enabled = false;
        obstacleOnStationary.enabled = true;
    }
    public void OnMoving()
    {
        agent.enabled = true;
        obstacleOnStationary.enabled = false;
    }

    public bool EndOfPath()
    {
        //distance returns infinity while path is pending
        if (agent.pathPending)
        {
            return false;
        }

        // Latches true once the agent reports a path, because the flag from SetGoal can precede
        // agent.hasPath.
        hasPath |= agent.hasPath;

        // Check if the path is ready and we are close to the end
        if (hasPath && agent.remainingDistance <= agent.stoppingDistance + pathEndThreshold)
        {
            OnArrival();
            if (GoalReachedEvent != null)
            {
                GoalReachedEvent();
            }
            hasPath = false;
            hasTriggeredFinished = true;
            return true;
        }
        else if(hasPath)
        {
            OnMoving();
        }
        else if (!hasPath && !hasTriggeredFinished)
        {
            hasTriggeredFinished = true;
            if (Vector3.Distance(target, this.transform.position) <= agent.stoppingDistance + pathEndThreshold)
            {
                if (GoalReachedEvent != null)
                {
                    //OFC we reached the goal, sometimes due to stoppingDistance hasPath is false
                    GoalReachedEvent();
                }
            }
            else if(GoalNotReachedEvent != null)
            {
                //we did not reach the goal, but hasPath is false now. Still we did not reach the goal.
                GoalNotReachedEvent();
            }
            OnArrival();
        }
        return false;
    }

    public override void SetGoal(Vector3 goal)
    {
        OnMoving();
        target = goal;
        hasTriggeredFinished = false;
        // Set before the request so EndOfPath treats the goal as active during pathPending.
        hasPath = true;
        NavMeshHit hit;
        // Snaps the goal height onto the nearest navmesh point within 1000 units across all areas.
        bool sucess = NavMesh.SamplePosition(goal, out hit, 1000, int.MaxValue);
        goal.y = hit.position.y;
        if (sucess && agent.SetDestination(goal))
        {
        }
        else
        {
            // The failed goal is finished before the event, since a listener may call SetGoal
            // again from inside it and that goal must stand.
            OnArrival();
            hasPath = false;
            hasTriggeredFinished = true;
            //directly notify if no path is there, why should we take till a request is long
            if (GoalNotReachedEvent != null)
            {
                GoalNotReachedEvent();                        
            }    
        }

    }
    public override Vector3 GetDirection()
    {        
        return deltaPosition;
    }
    public override float CurrentSpeed()
    {        
        return activeSpeed;
    }
    public override bool IsMoving()
    {
        return hasPath;
    }
    public override void StopMovement()
    {        
    }
}
