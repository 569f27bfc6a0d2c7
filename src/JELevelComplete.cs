using UnityEngine;

/// <summary>
/// What completing a level gives (its requirements).
/// </summary>
public class JELevelComplete : MonoBehaviour
{
}
