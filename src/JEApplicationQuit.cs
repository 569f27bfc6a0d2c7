/*
 * Quits the application whenever this component is enabled; in the editor it only logs a message
 * instead.
 */
using UnityEngine;

public class JEApplicationQuit : MonoBehaviour {
    void OnEnable() {
        if(Application.isEditor) {
            Debug.Log("Cannot quit the application (Application is editor).");
        }
        else {
            Application.Quit();
        }
    }
}
