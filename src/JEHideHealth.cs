/*
 * When enabled, it copies this instance's visible flag into the shared static HealthVisible.
 */
using UnityEngine;

public class JEHideHealth : MonoBehaviour
{
    public bool visible = true;
    public static bool HealthVisible = true;

    void OnEnable()
    {
        HealthVisible = visible;
    }
}
