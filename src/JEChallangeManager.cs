using UnityEngine;

/// <summary>
/// The challenges of a level.
/// </summary>
public class JEChallangeManager : MonoBehaviour
{
}
