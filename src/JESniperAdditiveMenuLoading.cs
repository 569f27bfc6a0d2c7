/*
 * Opens sub-menus from scenes loaded on demand. Start subscribes ActivationClick to each
 * sub-menu's activation button. The first click on a sub-menu starts an additive async load and
 * shows the loading screen. Once the load is done, Update finds the scene's root, parents it under
 * scenePlacement, turns off its own UI root, hooks its done button to DoneButton and shows the
 * menu. Later clicks show the loaded menu directly. ActivateMenu shows one placement and hides
 * gameModes and that menu's sceneActiveHidden objects, and DoneButton reverses this.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class JESniperAdditiveMenuLoading : MonoBehaviour {
	
	public string nameOfDoneButtonInMenu = "#Done_Button";
	public string nameOfUIRootInMenu = "UI Root (2D)";
	
	/// <summary>
	/// One on-demand menu; loadedScene, doneButton and loaded are filled in by Update after its
	/// first load.
	/// </summary>
	[Serializable]
	public class SubMenu {
		public string scene;
		public GameObject scenePlacement;
		[HideInInspector()]
		public GameObject loadedScene;
        public ButtonClicked activationButton;
		[HideInInspector()]
		public ButtonClicked doneButton;
		[HideInInspector()]
		public bool loaded = false;
		
		/// <summary>
		/// Looked up with GameObject.Find after loading, which finds only active objects, so the
		/// root must be active and its name unique.
		/// </summary>
		public string sceneGameObjectName = "GUIScene_Talents";

        public List<GameObject> sceneActiveHidden = new List<GameObject>();

        public override string ToString()
        {
            return scene;
        }
	}


	public List<SubMenu> subMenues = new List<SubMenu>();
	
	public GameObject gameModes;
	public GameObject loadingScreen;
	
	public UISlider loadingSlider;
	
	public static JESniperAdditiveMenuLoading Instance;
	
	public List<GameObject> deactivateOnLoadClick;
	
	/// <summary>
	/// The sub-menu whose load Update is waiting for; only one is tracked at a time.
	/// </summary>
	private SubMenu loading;

    private AsyncOperation currentLoadingOp;
	
	void Awake() {
		Instance = this;
	}
	
	
	void Start() {
		foreach (var sm in subMenues) {
            sm.activationButton.OnFullButtonClick += ActivationClick;
		}
	}
	
	public void DoneButton(ButtonClicked sender, bool Clicked) {
		SubMenu returnTo = null;

		foreach (var sm in subMenues) {
			// Matching on sender picks the sub-menu whose done button fired; a button from none of
			// them is ignored.
			if (sm.doneButton == sender) {
				returnTo = sm;
				break;
			}
		}

		if (returnTo == null) return;

		returnTo.scenePlacement.SetActive(false);
		gameModes.SetActive(true);
		
		foreach (var ah in returnTo.sceneActiveHidden) {
			ah.SetActive(true);
		}
	}

    public void ActivationClick(ButtonClicked sender, bool Clicked)
    {

        SubMenu activate = null;

        foreach (var sm in subMenues)
        {
            if (sm.activationButton == sender)
            {
                activate = sm;
                break;
            }
        }

        if (activate == null) return;

        foreach (var dol in deactivateOnLoadClick)
        {
            dol.SetActive(false);
        }

        // Unloaded menus are shown by Update when loading ends; loaded ones are shown at once.
        if (!activate.loaded)
        {
            loading = activate;

            currentLoadingOp = Application.LoadLevelAdditiveAsync(activate.scene);

            currentLoadingOp.allowSceneActivation = true;

            loadingSlider.sliderValue = currentLoadingOp.progress;

            loadingScreen.SetActive(true);
        }
        else
        {
            ActivateMenu(activate);
        }
    }
	
	public void ActivateMenu(SubMenu menu) {
        // Every placement is hidden and every sceneActiveHidden list restored first, so switching
        // leaves only the chosen menu visible.
        foreach (var sm in subMenues)
        {
            sm.scenePlacement.SetActive(false);
			
			foreach (var ah in sm.sceneActiveHidden) {
				ah.SetActive(true);
			}
        }
	
		
		menu.scenePlacement.SetActive(true);
		
		gameModes.SetActive(false);
		
		foreach (var ah in menu.sceneActiveHidden) {
			ah.SetActive(false);
		}
	}

    
	void Update() {
		if (currentLoadingOp != null && !currentLoadingOp.isDone && loadingSlider != null) {
			loadingSlider.sliderValue = currentLoadingOp.progress;
		}

		// Runs once per load, because loaded is set and loading cleared even though
		// currentLoadingOp stays done.
		if (currentLoadingOp != null && currentLoadingOp.isDone && loading != null && !loading.loaded) {

			loadingScreen.SetActive(false);
			
			loading.loaded = true;
			
			GameObject loadedScene = GameObject.Find(loading.sceneGameObjectName);
			
			loading.loadedScene = loadedScene;
			
			loadedScene.transform.parent = loading.scenePlacement.transform;
			
			loadedScene.transform.localPosition = Vector3.zero;
			
			// Only the first child of the loaded root is switched on.
			loadedScene.transform.GetChild(0).transform.gameObject.SetActive(true);
			
			// The loaded scene must contain an object named nameOfDoneButtonInMenu with a
			// ButtonClicked.
			ButtonClicked donebutton = loadedScene.transform.Search(nameOfDoneButtonInMenu).GetComponent<ButtonClicked>();
			
			Transform uiroot = loadedScene.transform.Search(nameOfUIRootInMenu);
			
			// A UI root inside the loaded scene is optional and is turned off when found.
			if (uiroot != null) {
				uiroot.gameObject.SetActive(false);
			}
			
			loadedScene.transform.localScale = Vector3.one;
						
			loading.doneButton = donebutton;
			
			donebutton.OnFullButtonClick += new ButtonClicked.NotificationStatus(DoneButton);

			ActivateMenu(loading);

            loading = null;
        }

	}

}
