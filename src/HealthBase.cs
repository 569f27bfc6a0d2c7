using UnityEngine;

/// <summary>
/// The health of an actor.
/// </summary>
public class HealthBase : MonoBehaviour
{
}
