/*
 * Makes an NPC wander to random points inside a list of sphere colliders. On the first Execute,
 * Init gives each sphere a selection weight proportional to its radius. Whenever no goal is
 * pending, Execute draws one sphere by those weights and sends the movement system a random point
 * within its radius, at the sphere's height. The action completes only through the movement
 * system's reached or not-reached callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class JENPCRoamAction : JENPCAction {

    public List<SphereCollider> roamArea = new List<SphereCollider>();

    public class AreaCovered
    {
        float size = 0.0f;
    }

    private bool initialized = false;
    private bool goalSet = false;

    private List<float> probabilites = new List<float>();
    
    private Vector3 roamGoal = Vector3.zero;
    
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
    public override bool Execute(JENPCBase npc)
    {
        if (!initialized)
        {
            Init();
        }
        if (!goalSet)
        {
            
            // Weighted pick: with weights 0.25 and 0.75, r = 0.6 drops to 0.35 after the first
            // weight and to -0.4 after the second, which selects index 1.
            float r = UnityEngine.Random.RandomRange(0.0f, 1.0f);
            int idx = 0;
            foreach (var p in probabilites)
            {
                r -= p;
                if (r <= 0.0f)
                {
                    Vector2 v2 = UnityEngine.Random.insideUnitCircle;
                    v2 *= roamArea[idx].radius;
                    Vector3 rndGoal = roamArea[idx].gameObject.transform.position + new Vector3(v2.x, 0.0f, v2.y);
                    goalSet = true;
                    completed = false;
                    npc.movementSystem.SetGoal(rndGoal);
                    break;
                }
                idx ++;
            }
        }
        // Execute always returns false; the end of the action is reported through Completed.
        return false;
    }
    private void Init()
    {
        // With an empty roamArea no weights are added, so Execute never sets a goal.
        float overallSize = 0.0f;
        foreach(var area in roamArea)
        {
            overallSize += area.radius;
        }
        
        foreach(var area in roamArea)
        {
            probabilites.Add(area.radius / overallSize);
        }
        // initialized is never reset, not even in ActionSet, so the weights reflect the radii at
        // the first Execute.
        initialized = true;
    }

    public override bool Completed(JENPCBase npc)
    {
        return completed;
    }
    public override void ActionSet()
    {
        completed = false;
        goalSet = false;
    }
    public override void ActionRemoved()
    {
    }
    public override void ReactionInfoUpdated(JENPCBase npc,JEReactionInfo info)
    {
        
    }

    public override bool RequestChangeAction(JENPCBase npc)
    {
        return true;        
    }
}
