/*
 * An empty MonoBehaviour that declares no fields or behaviour.
 */
using UnityEngine;

public class Android_Resolution : MonoBehaviour {
}
