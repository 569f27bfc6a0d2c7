/*
 * When enabled, a positive addXp is added through AddXp; otherwise level data is re-read at
 * CurrentXp plus addXp.
 */
using UnityEngine;

public class JEDebugXpChange : MonoBehaviour
{
    public int addXp;

    void OnEnable()
    {
        if (addXp > 0)
        {
            GlobalStatistics.AddXp(addXp, false);
        }
        else
        {
            GlobalStatistics.ReadLevelFile(GlobalStatistics.CurrentXp + addXp);
        }
    }
}
