/*
 * Exposes the game camera, UI camera and GUI anchor through static properties, backed by whichever
 * manager instance ran Awake last.
 */
using UnityEngine;

public class JECameraManager : MonoBehaviour {
    public Camera gameCamera;
    public Camera uiCamera;
    public GameObject guiAnchor;

    static JECameraManager cameraManager;

    public static Camera UICamera { get { return cameraManager.uiCamera; } }

    public static Camera GameCamera { get { return cameraManager.gameCamera; } }

    public static GameObject GUIAnchor { get { return cameraManager.guiAnchor; } }

    void Awake() {
        cameraManager = this;
    }
}
