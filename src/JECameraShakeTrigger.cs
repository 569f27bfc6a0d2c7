/*
 * On each activation it requests one shake from SniperScope.shake when that is set, then
 * deactivates itself so enabling it again fires again.
 */
using UnityEngine;

public class JECameraShakeTrigger : MonoBehaviour {

    public float delay = 0.1f;
    public float shakeStrength = 1.0f;

    private void OnEnable()
    {
        if (SniperScope.shake != null)
        {
            SniperScope.shake.DoShake(delay, shakeStrength);
        }
        this.gameObject.SetActive(false);
    }
}
