/*
 * Keeps objectsToHide active or inactive in step with JEHideSceneObject.ActiveState, applying it
 * at Start and after each OnStateChanged event until disabled.
 */
using UnityEngine;

public class JEHideManager : MonoBehaviour
{
    public GameObject[] objectsToHide;

    private bool currentState;

    // Use this for initialization
    void Start()
    {
        // Seeded with the opposite value so the StatusChanged call below gets past its equality
        // check.
        currentState = !JEHideSceneObject.ActiveState;

        JEHideSceneObject.OnStateChanged += StatusChanged;

        StatusChanged(!currentState);
    }

    void OnDisable()
    {
        JEHideSceneObject.OnStateChanged -= StatusChanged;
    }

    public void StatusChanged(bool active)
    {
        // Repeated notifications with an unchanged state are ignored.
        if (active == currentState) return;

        currentState = active;

        if (objectsToHide != null)
        {
            foreach (var objectToHide in objectsToHide)
            {
                objectToHide.SetActive(active);
            }
        }
    }
}
