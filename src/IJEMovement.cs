/*
 * Abstract movement contract: implementations take a goal, report direction, speed and moving
 * state, and raise the GoalReachedEvent or GoalNotReachedEvent delegate when a goal ends.
 */
using UnityEngine;
public abstract class IJEMovement : MonoBehaviour {

    public delegate void GoalReached();
    public delegate void GoalNotReached();
    public GoalNotReached GoalNotReachedEvent;
    public GoalReached GoalReachedEvent;
    public abstract void SetGoal(Vector3 goal);
    public abstract void StopMovement();
    public abstract Vector3 GetDirection();
    public abstract float CurrentSpeed();
    public abstract bool IsMoving();

}
