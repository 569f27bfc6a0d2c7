/*
 * Moves an NPC toward the first entry of targets, optionally offset by a random horizontal
 * distance. Execute sets a movement goal on its first call, and again whenever the target drifts
 * further than reTargetDistance from that goal. Otherwise it completes once the NPC is within
 * acceptanceDistance of the target, unless neverStop is set. The movement system's reached and
 * not-reached callbacks also end the action, and ReactionInfoUpdated replaces the target list.
 */
using UnityEngine;

public class JENPCFollowTargetAction : JENPCTargetAction
{
    public float acceptanceDistance = 0.1f;    
    public float reTargetDistance = 2.0f;
    public bool neverStop = false;
    public float randomDistanceFromTarget = 0.0f; //if I follow the radius additonal random distance r


    private bool goalSet = false;

    private Vector3 followGoal = Vector3.zero;


    public override void ActionSet()
    {
        completed = false;
        goalSet = false;
    }

    public override void ActionRemoved()
    {
    }

    public override bool Completed(JENPCBase npc)
    {
        return completed;
    }
    public override bool Execute(JENPCBase npc)
    {
        // With no targets the action finishes at once and never touches the movement system.
        if (targets.size <= 0)
        {
            completed = true;
            return true;
        }
        // Squared distances avoid a square root, so the thresholds are squared to match; for
        // example, reTargetDistance 2 is compared against 4.
        float disToGoal = Vector3.SqrMagnitude(followGoal - targets[0].transform.position);
        if ((!goalSet) || (disToGoal > (reTargetDistance * reTargetDistance)))
        {
            //if we don't have a goal set, or we are a certain distance from it
            Vector3 goal = targets[0].transform.position;
            if (randomDistanceFromTarget > 0.001f)
            {
                float r = UnityEngine.Random.RandomRange(0.0f, randomDistanceFromTarget);
                Vector2 insideCircle = UnityEngine.Random.insideUnitCircle;                
                insideCircle *= r;
                // The offset lies in the XZ plane, so the goal keeps the target's height.
                goal += new Vector3(insideCircle.x, 0.0f, insideCircle.y);
            }            
            followGoal = goal;
            goalSet = true;
            completed = false;
            npc.movementSystem.SetGoal(followGoal);
        }
        else if(!neverStop)
        {            
            //if goal is already set we execute until we are in a certain range too the target
            if (Vector3.SqrMagnitude(npc.transform.position - targets[0].transform.position) < (acceptanceDistance * acceptanceDistance))
            {
                // Clearing goalSet makes any further Execute call pick a fresh goal.
                goalSet = false;
                completed = true;
                return true;
            }
        }
        return false;
    }
    public override void OnGoalReached()
    {        
        goalSet = false;
        completed = true;
    }
    public override void OnGoalNotReached()
    {        
        goalSet = false;
        completed = true;
    }
    public override void ReactionInfoUpdated(JENPCBase npc,JEReactionInfo info)
    {
        // Clear followed by AddRange replaces the targets rather than merging them.
        targets.Clear();
        targets.AddRange(info.targets);
    }
    public override bool RequestChangeAction(JENPCBase npc)
    {        
        return true;
    }
}
