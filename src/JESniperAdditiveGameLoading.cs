/*
 * Sets up a sniper level. Awake publishes the instance as active, resets debug selections,
 * prepares the RVO simulator and additively loads the control, menus and optional extra data
 * scenes. Start then finds the SceneGameLogic objects, places the sniper camera at
 * sniperCameraLocation with this level's rotation limits, and outside FPS games moves the health
 * object to the active placement. It also moves the menus under the UI camera and points the
 * pause, game over and victory triggers at their menus. Update eases time scale back to 1 after a
 * pause and turns the GUI light camera with the sniper's horizontal rotation.
 */
using UnityEngine;
using System;

public class JESniperAdditiveGameLoading : MonoBehaviour {
	/// <summary>
	/// Static copy of useFlashlight, set in Awake.
	/// </summary>
	public static bool flashlightActive = false;
public static JESniperAdditiveGameLoading active;

	public bool fpsGame;
	
	public float minimumX = -360.0f;
	public float maximumX = 360.0f;
	
	public float minimumY = -60.0f;
	public float maximumY = 60.0f;

	public string controlScene;
	public string menusScene;
	public string extraDataScene;
	public bool useFlashlight;

	public OnTriggerInteraction pauseTrigger;
	public OnTriggerInteraction gameoverTrigger;
	public OnTriggerInteraction victoryTrigger;	
	/// <summary>
	/// Setting this starts the ease back to normal speed in Update; it clears itself once time
	/// scale reaches 1.
	/// </summary>
	[HideInInspector]
	public bool resumeFromPause = false;
	
	public GameObject sniperCameraLocation;

	private float lastUpdate = 0;
	
	/// <summary>
	/// Base yaw in degrees for the GUI camera; Update adds RotationX times the factor, e.g. 10 + 90
	/// * 0.1 = 19.
	/// </summary>
	public float guiCameraLightRotation;
	private GameObject jeGUICamera;
	public float guiCameraLightRotationFactor = 0.1f;
	
	public bool useGlobalItems = true;
	
	public JELastLevelPlayed.LastLevelPlayed levelType = JELastLevelPlayed.LastLevelPlayed.Story;
	
	private void Awake() {
		active = this;
		flashlightActive = useFlashlight;
		
		JELastLevelPlayed.lastLevel = levelType;
		
		JEDebugSelectedSkills.debugSkills = null;
		JEDebugSelectedWeapons.debugWeapons = null;
		
		RVO.Simulator.Create();
		// The shared simulator is cleared before it is configured, so agents from a previous level
		// do not carry over.
		RVO.Simulator.Instance.Clear();
		RVO.Simulator.Instance.SetNumWorkers(4);
		RVO.Simulator.Instance.setTimeStep(0.25f);
		RVO.Simulator.Instance.setAgentDefaults(15.0f, 10, 10.0f, 10.0f, 1.5f, 2.0f, new RVO.Vector2(0.0f, 0.0f));
		Application.LoadLevelAdditive(controlScene);
		Application.LoadLevelAdditive(menusScene);
		// An empty extraDataScene skips the third load.
		if (extraDataScene != string.Empty) {
			Application.LoadLevelAdditive(extraDataScene);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (resumeFromPause) {
			// Uses unscaled time so the ramp advances even at time scale 0; from 0 it takes about
			// two seconds to reach 1.
			Time.timeScale+= 0.5f*Time.unscaledDeltaTime;
			Time.timeScale = Mathf.Min(1.0f,Time.timeScale);
			if (Time.timeScale >= 1.0f) {
				resumeFromPause = false;
			}
		}
		
		// jeGUICamera is assigned in Start, so this runs only after Start has found it.
		jeGUICamera.transform.localRotation = Quaternion.Euler(0,(guiCameraLightRotation+(SniperMouse.Singleton.RotationX * guiCameraLightRotationFactor)),0);
	}
	
	
	
	void Start () {
	
		// These lookups need the additively loaded objects to be present; a missing SceneGameLogic
		// stops with an exception.
		GameObject jeMenusPlaceholder = GameObject.Find("SceneGameLogic_Menus");
	
		GameObject sniperHealth = GameObject.Find("SceneGameLogic/SniperHealth");
		
		GameObject rootScene = GameObject.Find("SceneGameLogic");
	
		if (rootScene == null) {
			throw new UnityException("No Weapons Found!");
		}
	
		GameObject guiSniperCamera = rootScene.transform.Search("UI_Camera").gameObject;
		
		jeGUICamera = rootScene.transform.Search("JEGUICamera").gameObject;
		
		var debugSelectedItems = rootScene.GetComponentsInChildren<JEDebugSelectedItems>(true);
		
		// With useGlobalItems off, every JEDebugSelectedItems under the root is disabled, inactive
		// ones included.
		if (!useGlobalItems) {

			foreach (var dsd in debugSelectedItems) {
				dsd.enabled = false;
			}
		}
	
		jeGUICamera.transform.localRotation = Quaternion.Euler(0,guiCameraLightRotation,0);
				
		JEMenuConnector jeMenuConnector = rootScene.GetComponent<JEMenuConnector>();
		
		SniperMouse sniperCamera = rootScene.GetComponentInChildren<SniperMouse>();
		
		sniperCamera.transform.position = sniperCameraLocation.transform.position;
		sniperCamera.transform.localRotation = sniperCameraLocation.transform.localRotation;
		
		sniperCamera.maximumX = maximumX;
		sniperCamera.maximumY = maximumY;
		sniperCamera.minimumY = minimumY;
		sniperCamera.minimumX = minimumX;
		
		// Only non-FPS games move the health object, and this relies on
		// SniperPlayerHealthPlacer.activePlacement already being set.
		if (!fpsGame) {
			
			if (sniperHealth == null) {
				throw new UnityException("No Sniper health found!");
			}
			
			sniperHealth.transform.parent = SniperPlayerHealthPlacer.activePlacement.gameObject.transform;

			ReferenceBase rb = SniperPlayerHealthPlacer.activePlacement.gameObject.GetComponentInChildren<ReferenceBase>();
			
			rb.healthHolder = sniperHealth.gameObject;
		}
	
		jeMenusPlaceholder.transform.parent = guiSniperCamera.transform;
		jeMenusPlaceholder.transform.localPosition = Vector3.zero;
		jeMenusPlaceholder.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
		GameObject pauseMenu = jeMenusPlaceholder.transform.Search("01 Prefab_Pause")?.gameObject;
		
		if (pauseMenu == null) {
			throw new UnityException("No Pause menu!");
		}
		
		OnTriggerInteraction[] triggerInteractions = pauseMenu.GetComponentsInChildren<OnTriggerInteraction>(true);
		
		// Each trigger activates its menu plus the first OnTriggerInteraction found under it; a
		// menu with none throws on the index.
		pauseTrigger.activate = new UnityEngine.Object[]{pauseMenu,triggerInteractions[0]};
		// Clicking the connector's button fires the pause trigger.
		jeMenuConnector.connectPauseWithButtonOnClick.onClick = pauseTrigger;
		
		GameObject gameoverMenu = jeMenusPlaceholder.transform.Search("02 Prefab_GameOver")?.gameObject;
		
		if (gameoverMenu == null) {
			throw new UnityException("No Gameover menu!");
		}
		
		triggerInteractions = gameoverMenu.GetComponentsInChildren<OnTriggerInteraction>(true);
		
		gameoverTrigger.activate = new UnityEngine.Object[]{gameoverMenu,triggerInteractions[0]};
		
		GameObject victoryMenu = jeMenusPlaceholder.transform.Search("03 Prefab_Victory")?.gameObject;
		
		if (victoryMenu == null) {
			throw new UnityException("No Victory menu!");
		}
		
		triggerInteractions = victoryMenu.GetComponentsInChildren<OnTriggerInteraction>(true);
		
		victoryTrigger.activate = new UnityEngine.Object[]{victoryMenu,triggerInteractions[0]};
		
		 
	}
}
