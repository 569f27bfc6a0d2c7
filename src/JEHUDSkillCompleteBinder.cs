/*
 * Exposes an inspector list of skill binders through a static property that reads from the last
 * instance whose Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class JEHUDSkillCompleteBinder : MonoBehaviour {
    private static JEHUDSkillCompleteBinder binder = null;
    public static List<JEGUISkillBinder> SkillsBound
    {
        get
        {
            if (binder == null)
            {
                // Before any instance has started, each call returns a new empty list, so anything
                // added to it is lost.
                return new List<JEGUISkillBinder>();
            }
            return binder.skills;
        }
    }
    public List<JEGUISkillBinder> skills = new List<JEGUISkillBinder>();

	// Use this for initialization
	void Start () {
        binder = this;
	}
}
