using UnityEngine;

/// <summary>
/// The health of an actor. Damage takes from CurrentHealth; when nothing is left the actor
/// dies through its ActionBase, once.
/// </summary>
public class HealthBase : MonoBehaviour
{
	public float MaxHealth = 1.0f;
	public float CurrentHealth = 1.0f;
	/// <summary>The score of a hit on it, for the results' hit bonus.</summary>
	public int hitScore;

	public bool IsDead
	{
		get { return CurrentHealth <= 0.0f; }
	}

	public void Damage(float damage)
	{
		if (IsDead)
			return;
		CurrentHealth -= damage;
		ActionBase action;
		if (IsDead && Globals.GetActionOnObject(gameObject, out action))
			action.OnDeath(-CurrentHealth);
	}
}
