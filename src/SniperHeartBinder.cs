/*
 * Holds trigger hooks for each heart display state plus an integer state set from code; it has no
 * logic.
 */
using UnityEngine;

public class SniperHeartBinder : MonoBehaviour
{
	public OnTriggerInteraction onFull;

	public OnTriggerInteraction onHalf;

	public OnTriggerInteraction onFullBeating;

	public OnTriggerInteraction onHalfBeating;

	public OnTriggerInteraction onBrokenHeart;

	[HideInInspector]
	public int currentState;
}
