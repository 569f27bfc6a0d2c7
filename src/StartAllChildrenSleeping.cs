/*
 * Puts every Rigidbody on this object and its children, including inactive ones, to sleep in
 * Awake.
 */
using UnityEngine;

public class StartAllChildrenSleeping : MonoBehaviour {
    void Awake()
    {
        Rigidbody[] bodies = gameObject.GetComponentsInChildren<Rigidbody>(true);

        for (int i = 0; i < bodies.Length; i++)
            bodies[i].Sleep();
    }
}
