/*
 * Switches between two states: the sphere shown with the listed objects hidden, or the sphere
 * hidden with them shown.
 */
using UnityEngine;

public class JECollisionInteractionActivation : MonoBehaviour {
    public GameObject[] activate;
    public GameObject sphere;

    public void Activate() {
        sphere.SetActive(false);

        foreach(GameObject go in activate) {
            go.SetActive(true);
        }
    }

    public void DeActivate() {
        sphere.SetActive(true);

        foreach (GameObject go in activate) {
            go.SetActive(false);
        }
    }
}
