/*
 * When it starts, runs the atlas switcher's pre-switch step, then loads the scene by name, or by
 * index when the name is empty.
 */
using UnityEngine;

public class LoadLevelOnActivate : MonoBehaviour {

    public string levelName;
    public int levelIndex;
    // Use this for initialization
    void Start()
    {
        JEAtlasSwitcher.RunBeforeLevelSwitch();
        if (levelName == string.Empty)
        {
            Application.LoadLevel(levelIndex);
        }
        else
        {
            Application.LoadLevel(levelName);
        }

    }
}
