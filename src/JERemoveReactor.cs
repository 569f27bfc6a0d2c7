/*
 * Zone reactor that, when a living object enters, adds or removes a HUD target through
 * targetGeneratorEnter. If removeOnEnter is set, it also kills the object using the configured
 * death type. Leaving the zone does nothing.
 */
using UnityEngine;
using Assets.Scripts.Sniper;

public class JERemoveReactor : JEZoneTrigger.ZoneReactor
{
	public enum HUDTargetChange
	{
		Add, 
		Remove
	}
	
	public HUDTargetChange targetGenerationOption;
	public SniperHUDTargetGenerator targetGeneratorEnter;
	public bool removeOnEnter = true;
	public Globals.DeathType deathTypeOfRemovedObject = Globals.DeathType.DontRegister;
	
	public override void OnObjectEntered(ActionBase actionBase, HealthBase healthBase)
	{
		// Dead objects are skipped entirely, including the HUD target change.
		if (healthBase.IsDead) return;
		if (targetGeneratorEnter != null)
		{
			if (targetGenerationOption == HUDTargetChange.Add)
				targetGeneratorEnter.GenerateTarget();
			else
				targetGeneratorEnter.RemoveGeneratedTarget();
		}
		if(removeOnEnter)
		{
			// The death type is set on actionBase before OnDeath runs, and the same value is
			// passed to ForceDead.
			actionBase.SetDeathType(deathTypeOfRemovedObject);
			actionBase.OnDeath(0);
			healthBase.ForceDead(deathTypeOfRemovedObject);
		}
	}
	
	public override void OnObjectExited(ActionBase actionBase)
	{
		
	}
}
