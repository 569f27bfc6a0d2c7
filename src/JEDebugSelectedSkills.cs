/*
 * Publishes the most recently awakened instance through a static field, along with a three-entry
 * skill array.
 */
using UnityEngine;

public class JEDebugSelectedSkills : MonoBehaviour {

    public static JEDebugSelectedSkills debugSkills = null;
    public GlobalStatistics.JESkill.Skills[] skill = new GlobalStatistics.JESkill.Skills[3];

    void Awake()
    {
        debugSkills = this;
    }


}
