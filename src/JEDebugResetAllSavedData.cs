/*
 * When enabled, it deletes all PlayerPrefs, saves the deletion, then reloads the current scene.
 */
using UnityEngine;

public class JEDebugResetAllSavedData : MonoBehaviour
{
    void OnEnable()
    {
        Debug.LogError("Deleting All Saved Data!" + gameObject.name);

        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

        Application.LoadLevel(Application.loadedLevelName);
    }
}
