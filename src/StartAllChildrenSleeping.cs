using UnityEngine;

public class StartAllChildrenSleeping : MonoBehaviour {
    void Awake()
    {
        // Includes inactive children so they also start asleep when activated.
        Rigidbody[] cs = gameObject.GetComponentsInChildren<Rigidbody>(true);

        for (int i = 0; i < cs.Length; i++)
            cs[i].Sleep();
    }
}
