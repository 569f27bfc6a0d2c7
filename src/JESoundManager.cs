/*
 * Declares enums that name zombie sizes and sound categories; the class has no behavior.
 */
using UnityEngine;

public class JESoundManager : MonoBehaviour
{
	public enum InteractionObjectType
	{
		None,			
		ZombieSmall,
		ZombieMedium,
		ZombieLarge
	}
	
	public enum SoundType
	{
		None,
		ZombieWalk,
		ZombieScream,
		ZombieTakeDamage,
		ChainlinkFence,
		Flesh
	}
}
