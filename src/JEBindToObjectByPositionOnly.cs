/*
 * Keeps this object at the bound object's position plus a fixed offset, reapplied every frame and
 * on reset.
 */
using UnityEngine;
using static Assets.Scripts.System.Common.JERecyclePool;

public class JEBindToObjectByPositionOnly : JEResetableMonoObject {
    public GameObject boundTo;
    public bool useStartUpDelta;

    Vector3 delta = Vector3.zero;

    void Start() {
        // The offset is captured once from the starting placement; otherwise it stays zero and the
        // object snaps onto the target.
        if(useStartUpDelta) {
            delta = gameObject.transform.position - boundTo.transform.position;
        }
        else {
            BindToPosition();
        }
    }

    public override void Reset() {
        BindToPosition();
    }

    public void BindToPosition() {
        gameObject.transform.position = boundTo.transform.position + delta;
    }

    void Update() {
        BindToPosition();
    }
}
