using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD list of targets: each target added shows its sprite under targetAnchor, and leaves
/// the list (and its sprite) when it dies. Once no target is left and every generator of it has
/// made all its targets, the completion duration is told the condition is reached (and not
/// reached again if a target comes back). As a goal it is complete when the completion
/// duration's timer has run out, or at once when there is none.
/// </summary>
public class SniperHUDTargets : JEWaveManager.WaveGoalBehaviour
{
	public GameObject targetAnchor;
	public GameObject defaultSprite;
	public float spriteSpacing = 30.0f;
	public SniperHUDTargetsCompletionDuration completionDuration;

	List<SniperHUDTargetObject> targets = new List<SniperHUDTargetObject>();
	Dictionary<SniperHUDTargetObject, GameObject> sprites = new Dictionary<SniperHUDTargetObject, GameObject>();
	List<Assets.Scripts.Sniper.SniperHUDTargetGenerator> generators = new List<Assets.Scripts.Sniper.SniperHUDTargetGenerator>();
	bool reached;
	bool complete;

	public override bool IsComplete
	{
		get { return complete; }
	}

	void Start()
	{
		if (completionDuration != null)
			completionDuration.Connect(this);
	}

	public void AddGenerator(Assets.Scripts.Sniper.SniperHUDTargetGenerator generator)
	{
		if (!generators.Contains(generator))
			generators.Add(generator);
	}

	public void AddTarget(SniperHUDTargetObject target)
	{
		if (targets.Contains(target))
			return;
		targets.Add(target);
		GameObject sprite = target.CreateSprite(targetAnchor != null ? targetAnchor : gameObject, defaultSprite);
		if (sprite != null)
		{
			sprite.transform.localPosition = new Vector3((targets.Count - 1) * spriteSpacing, 0.0f, 0.0f);
			sprite.SetActive(true);
			sprites[target] = sprite;
		}
	}

	public void RemoveTarget(SniperHUDTargetObject target)
	{
		targets.Remove(target);
		GameObject sprite;
		if (sprites.TryGetValue(target, out sprite))
		{
			Destroy(sprite);
			sprites.Remove(target);
		}
	}

	void Update()
	{
		targets.RemoveAll(t => t == null);
		bool allMade = generators.TrueForAll(g => g == null || g.Done);
		bool none = targets.Count == 0 && allMade;
		if (none && !reached)
		{
			reached = true;
			if (completionDuration != null)
				completionDuration.ConditionReached();
		}
		else if (!none && reached)
		{
			reached = false;
			complete = false;
			if (completionDuration != null)
				completionDuration.ConditionNotReached();
		}
		if (reached)
			complete = completionDuration == null || completionDuration.TimerCompleted();
	}

	public override void Reset()
	{
		targets.Clear();
		foreach (GameObject sprite in sprites.Values)
			Destroy(sprite);
		sprites.Clear();
		reached = complete = false;
	}
}
