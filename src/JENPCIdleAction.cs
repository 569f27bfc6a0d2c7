using UnityEngine;

public class JENPCIdleAction : JENPCAction {

    public float minIdleTime;
    public float maxIdleTime = 5.0f;

    [Range(0.0f,100.0f)]
    public float idleProbability = 50.0f;

	private float cTimer = 0.0f;
    private bool started = false;
    private bool initalized = false;
	
	public override bool Completed(JENPCBase npc)
    {
        return completed;
    }
    /// <summary>
    /// The first call after the action is set pins the movement goal to the current position so
    /// any earlier movement goal is replaced.
    /// </summary>
    public override bool Execute(JENPCBase npc)
    {
        if (!initalized)
        {
            npc.movementSystem.SetGoal(npc.transform.position);
            initalized = true;
        }
        if (started)
        {
            cTimer -= Time.deltaTime;
            if (cTimer <= 0.0f)
            {
                completed = true;
                started = false;
                return true;
            }
        }
        if (!started)
        {
            // Idles with chance idleProbability percent; e.g. 30 idles when the random draw is at
            // most 0.3, otherwise completes at once.
            if (((idleProbability / 100.0f) - UnityEngine.Random.Range(0.0f,1.0f)) >= 0.0f)
            {
                started = true;
                // Duration is drawn between minIdleTime and maxIdleTime; each new start draws
                // again.
                cTimer = UnityEngine.Random.Range(minIdleTime, maxIdleTime);
            }
            else
            {
                completed = true;
                return true;
            }
        }
        return false;
    }
    public override void OnGoalReached()
    {        
    }
    public override void OnGoalNotReached()
    {        
    }
    /// <summary>
    /// initalized is reset here, so the next Execute sets the position goal again.
    /// </summary>
    public override void ActionSet()
    {
        started = false;
        completed = false;
        initalized = false;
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
