/*
 * Drives saving and loading of the game's data block through Google Play Games. SaveLoadClass
 * holds one operation: SaveState has JEGameDataSerializer fill a buffer and call back
 * SaveSerializationCompleted, then FinalSave hands the buffer to JEIOSCloud, or keeps it in memory
 * in local test mode. The platform answers through OnStateSaved, OnStateConflict and
 * OnStateLoaded, which only set flags. Update polls those flags each frame to fire UI
 * interactions, abandon timed-out work, run an automatic load-then-save pass on enable, and start
 * a save when the coin total changes. Awake must run first, since SaveLoadClass reaches the
 * component through the static Instance.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Assets.Scripts.System.Security;


[RequireComponent(typeof(JEGameDataSerializer))]
public class JECloudSaveLoad : MonoBehaviour
{
#region Inspector variables
#pragma warning disable 0169
// the following variables are assigned in the Inspector Panel
	public SniperHUDTimer buttonLoadTimer;
	public JEIOSCloud iosCloudAccess;
	/// <summary>
	/// Awake overwrites this with the required JEGameDataSerializer on the same object.
	/// </summary>
	public JEGameDataSerializer dataHandling;
	public bool isSignedIn;
	public bool debugstateOutOfSync;
	public bool debugSaveLoadLocally = false;

	public ButtonClicked loadButton;
	public ButtonClicked saveButton;

	public bool triggerLoadAndSaveOnActive;
	public OnTriggerInteraction isIOSDevice;
	public OnTriggerInteraction successLoading;
	public OnTriggerInteraction failedToLoad;
	public OnTriggerInteraction successSaving;
	public OnTriggerInteraction failedToSave;
	public OnTriggerInteraction accessingCloud;
	public OnTriggerInteraction finishedCloudAccess;
	public OnTriggerInteraction doYouWantToLoad;
	public ButtonClicked confirmLoad;
	public OnTriggerInteraction dataUpToDate;
	
// do not more the pragma line from this spot
#pragma warning restore 0169
#endregion
	
#region property variables
	public float timeout = 30;
	/// <summary>
	/// Created once in Awake and shared by button and automatic operations, so flags left by one
	/// are seen by the next.
	/// </summary>
	private SaveLoadClass saveClass;
	private bool autoLoadSave = false;
	/// <summary>
	/// Stays true until a coin change resets it; while true, the automatic pass is skipped and
	/// failures are reported to the player.
	/// </summary>
	private bool userClicked = false;
	/// <summary>
	/// Stage of the automatic pass: Ready starts a load, Loading waits for it and then starts a
	/// save, and Saving waits for the save to end.
	/// </summary>
	private CloudState autoLoadSaveState = CloudState.Ready;
	/// <summary>
	/// -1 turns off coin-change detection; after a save it holds GlobalStatistics.AllaMynt so that
	/// a later change starts a new save.
	/// </summary>
	private int lastSavedMoney = -1;
	private bool onlyOnce = true;
	private static bool signedIn = false;
	public string achievementManagerName = "Prefab_Achievements_Setup";

#endregion
	
#region Classes	
	public class SaveLoadClass : OnStateLoadedListener
	{
		public int fileVersion;
		public float LastAccessTime;
		public CloudState cloudState;
		public bool saveComplete;
		public bool saveSuccess;
		public bool loadComplete;
		public bool loadSuccess;
		/// <summary>
		/// Holds the last locally saved block, so a local-test load returns it.
		/// </summary>
		private byte[] localSaveState = null;
		public bool localTest = false;
		private string achievementManagerName;
		
		private int saveVersion;
		private bool saveClicked;
		
		public bool saveStepping;
		
		private byte[] cSaveState;
		private int currentPosition;
		private int currentSaveStep; // the number of steps to save the state
		
		/// <summary>
		/// The version written is one above the larger of the local saveVersion and the version in
		/// the last loaded block. Example: local 3 and loaded 5 give 6.
		/// </summary>
		public void SaveState(string achievementManagerName, bool userClicked = false)
		{
			saveClicked = userClicked;
			LastAccessTime = Time.realtimeSinceStartup; 
			cloudState = CloudState.Saving;
			
			// WriteSections fills this fixed 7168-byte buffer from position 0.
			byte[] mySaveState = new byte[7168];
			int startPos = 0;
			
			JEDataAccess.Save();
			// always save as the latest
			saveVersion = JEDataAccess.GetInt("saveVersion", 0);
			if (loadedData!=null && loadedData.Length>4)
			{
				int pos = 0;
				int dummy =  JEDataSerialization.DeserializeInt(loadedData, ref pos); // skip the identifier marker
				int loadedVersion = JEDataSerialization.DeserializeInt(loadedData, ref pos);
				if (loadedVersion>saveVersion)
				{
					saveVersion = loadedVersion;
				}
			}
			saveVersion++;
			this.cSaveState = mySaveState;
			this.currentPosition = 0;
			currentSaveStep = 0;
			// Until SaveSerializationCompleted clears this, both buttons are ignored and Update
			// only shows the busy state.
			saveStepping = true;
			
			JECloudSaveLoad.Instance.dataHandling.StartSerialization(this, saveVersion, currentPosition, cSaveState);
		}
		
		
		public void SaveSerializationCompleted()
		{
			saveStepping = false;
			FinalSave(cSaveState);
		}
		
		private void FinalSave(byte[] mySaveState)
		{
			try
			{
				if (!localTest)
				{
					JECloudSaveLoad.Instance.iosCloudAccess.SaveData(mySaveState, this);
				} else
				{
					localSaveState = mySaveState;
					OnStateSaved(true, 0);
				}
			}
			finally
			{
			}
		}
		
		/// <summary>
		/// saveVersion is stored locally only when the save succeeded and no newer cloud data was
		/// flagged. Newer cloud data reports the save as failed and Update goes on to the load prompt.
		/// </summary>
		public void OnStateSaved(bool success, int slot)
		{
			if (!dataOutOfSync)
			{
							
				this.saveComplete = true;
				this.saveSuccess = success;
				if (success)
					JEDataAccess.SetInt("saveVersion", this.saveVersion);	
				saveStepping = false;	
				cloudState = JECloudSaveLoad.CloudState.SavingComplete;
			} else
			{
				this.saveSuccess = false;
				this.saveComplete = true;
				saveStepping = false;
				cloudState = JECloudSaveLoad.CloudState.SavingComplete;
			}
		}
		
		/// <summary>
		/// For an automatic save, a server block that starts with the 12345 marker wins. It is kept
		/// as loadedData, and dataOutOfSync makes Update ask the player to load it. A save the
		/// player clicked, or server data without the marker, keeps the local block.
		/// </summary>
		public byte[] OnStateConflict(int slot, byte[] local, byte[] server)
		{
			if (!saveClicked)
			{
				if (server!=null && server.Length>4)
				{
					int pos = 0;
					int identifier = 0;
					pos = 0;
					identifier =  JEDataSerialization.DeserializeInt(server,ref pos); // skip the identifier marker
					if (identifier!=12345)
					{
						return local;
					}
					loadedData = server;
					dataOutOfSync = true;
					return server;
				} else
					return local;
			} else
				return local;
		}
		
		public void SignInLoad()
		{
			try
			{
		        if (!JECloudSaveLoad.IsAuthenticated)
		        {
		            Social.localUser.Authenticate((bool result) => this.OnAuthLoad(result));
		        }
		        else
		        {
		            this.OnAuthLoad(true);
		        }
			} catch (Exception e)
			{
				cloudState = JECloudSaveLoad.CloudState.LoadingFailed;
			}
		}
		
		
		/// <summary>
		/// LoadState passes false, so the load then depends on JEGamePlayServices.hasSignedIn being
		/// set.
		/// </summary>
		public void OnAuthLoad(bool result)
		{
			int retries = 0;
			if (JEGamePlayServices.hasSignedIn || result) 
			{
				JECloudSaveLoad.Instance.iosCloudAccess.LoadData(this);
			}
			else
			{
				cloudState = JECloudSaveLoad.CloudState.LoadingFailed;
			}
		}
		
		
		public void LoadState(string achievementManagerName, bool clicked = false)
		{
			LastAccessTime = Time.realtimeSinceStartup; 
	        cloudState = JECloudSaveLoad.CloudState.Loading;
			this.achievementManagerName = achievementManagerName;
			// Lets OnStateLoaded and DeSerializeAllData apply the block even if its version is not
			// newer.
			loadedClicked = clicked;
			if (!localTest)
			{
				OnAuthLoad(false);
			} else
			{
				OnStateLoaded(true, 0, localSaveState);
			}
		}
		
		public bool loadedClicked = false;

		private byte[] loadedData;
		public bool dataOutOfSync;

		
		/// <summary>
		/// Every failure sets LoadingFailed. An automatic load of a version at or below the local
		/// one succeeds with nothing applied. A clicked load applies the block at once. An
		/// automatic load of a newer version sets dataOutOfSync and clears loadComplete to wait for
		/// confirmation. Example: local 4 and cloud 4 succeed with nothing applied; cloud 5
		/// prompts.
		/// </summary>
		public void OnStateLoaded(bool success, int slot, byte[] data)
	    {
			cloudState = JECloudSaveLoad.CloudState.LoadingComplete;
			this.loadComplete = true;
			this.loadSuccess = false;
			
			try
			{
		        if (success)
	    	    {
					int startPos = 0;
					int loadedSaveVersion = 0;
					// before we deserialize we need to save the current data to PlayerPrefs. 
					// this gets loaded by the deserialization step and is properly initialized
					loadedData = data;
					if (data==null || data.Length<4)
					{
						this.loadComplete = true;
						this.loadSuccess = false;
						cloudState = JECloudSaveLoad.CloudState.LoadingFailed;
						return;
					}
					// check that it is a save game file
					int identifier =  JEDataSerialization.DeserializeInt(data, ref startPos);
					if (identifier!=12345)
					{
						this.loadComplete = true;
						this.loadSuccess = false;
						cloudState = JECloudSaveLoad.CloudState.LoadingFailed;
						return;
					}
					
					loadedSaveVersion = JEDataSerialization.DeserializeInt(data, ref startPos);
					int localSaveVersion = JEDataAccess.GetInt("saveVersion", 0);	
					
					if (!loadedClicked && !localTest && loadedSaveVersion<= localSaveVersion)
					{
						this.loadSuccess = true;
						return;
					}
					if (loadedClicked)
					{
						// user clicked so lets just always sync the data no matter what the save version is
						ContinueLoadingData();
					} else
					{
						dataOutOfSync = true;
						this.loadComplete = false;						
					}
				} else
				{
					this.loadComplete = true;
					this.loadSuccess = false;
					cloudState = JECloudSaveLoad.CloudState.LoadingFailed;
				}
				
			}
			finally
			{
			}
		}
				
		/// <summary>
		/// Applies loadedData through the serializer; called after a clicked load and by the
		/// confirm button.
		/// </summary>
		public void ContinueLoadingData()
		{
			JECloudSaveLoad.Instance.dataHandling.DeSerializeData(this, loadedData);
		}
		
	}
		public enum CloudState { Ready, Loading, Saving, LoadingFailed, LoadingComplete, SavingFailed, SavingComplete };
#endregion Classes
#region Initializing code

	/// <summary>
	/// Set in Awake; if several components exist, the last to wake is used.
	/// </summary>
	public static JECloudSaveLoad Instance = null;
	
	// Use this for initialization
	void Awake ()
	{
		Instance = this;
		dataHandling = gameObject.GetComponent<JEGameDataSerializer>();
		saveClass = new SaveLoadClass();
		// All three buttons must be assigned in the Inspector, or Awake throws here.
		loadButton.OnFullButtonClick+= new ButtonClicked.NotificationStatus(LoadClicked);
		saveButton.OnFullButtonClick+= new ButtonClicked.NotificationStatus(SaveClicked);
		confirmLoad.OnFullButtonClick+= new ButtonClicked.NotificationStatus(LoadConfirmClicked);

	}
#endregion
#region event methods
	/// <summary>
	/// Applies the block kept since the out-of-sync prompt.
	/// </summary>
	public void LoadConfirmClicked(ButtonClicked sender, bool Clicked)
	{	
		accessingCloud.Trigger();
		saveClass.ContinueLoadingData();
	}	
	
	/// <summary>
	/// Update calls this with Clicked false, which leaves userClicked unchanged.
	/// </summary>
	public void LoadClicked(ButtonClicked sender, bool Clicked)
	{	

	
		if (saveClass.saveStepping)
		{
			return;
		}
		if (Clicked) {
			userClicked = true;
		}
		accessingCloud.Trigger();
		// Copied at each start, so toggling the debug flag takes effect on the next operation.
		saveClass.localTest = debugSaveLoadLocally;
		saveClass.LoadState(achievementManagerName, Clicked);
	}	
	
	
	public void SaveClicked(ButtonClicked sender, bool Clicked)
	{
		if (saveClass.saveStepping)
		{
			return;
		}
		if (Clicked) {
			userClicked = true;
		}
		accessingCloud.Trigger();
		saveClass.localTest = debugSaveLoadLocally;
		saveClass.SaveState(achievementManagerName, Clicked);
	}	
	
	void OnEnable()
	{
		// auto load and save on startup so we dont cause any deserious damage
		autoLoadSave = triggerLoadAndSaveOnActive;
	}

	public static bool IsAuthenticated
	{
		get {
			// Requires the active social platform to be PlayGamesPlatform, or the cast throws.
			return ((GooglePlayGames.PlayGamesPlatform)Social.Active).IsAuthenticated();
		}
	}	
	
#endregion
	
#region Update	
	// Update is called once per frame
	void Update ()
	{
		// This block only drives the busy indicator; when the player is not signed in or not
		// authenticated, Update returns after setting it.
		if (JEGamePlayServices.hasSignedIn && IsAuthenticated)
		{			
			if (saveClass.saveStepping)
			{
				accessingCloud.Trigger();	
				return;
			}
			
			if (JEGamePlayServices.hasSignedIn && !IsAuthenticated)
			{
				accessingCloud.Trigger();
			} else if (saveClass.cloudState!=CloudState.Loading && saveClass.cloudState!=CloudState.Saving)
			{
				finishedCloudAccess.Trigger();
			}
		} else if (!JEGamePlayServices.hasSignedIn || !IsAuthenticated)
		{
			if (JEGamePlayServices.hasSignedIn && !IsAuthenticated)
			{
				accessingCloud.Trigger();
			} else if (!JEGamePlayServices.hasSignedIn && !IsAuthenticated)
			{
				finishedCloudAccess.Trigger();
			}
			return;
		}
		
		
		// Example: timeout 30 and a start at 100 s abandon the work after 130 s. A load reports
		// failure only if the player clicked; a save always does.
		if (saveClass.cloudState == CloudState.Saving || saveClass.cloudState == CloudState.Loading)
		{
			if (saveClass.LastAccessTime + timeout < Time.realtimeSinceStartup)
			{
				finishedCloudAccess.Trigger();
				if (saveClass.cloudState == CloudState.Loading)
				{
					saveClass.cloudState = CloudState.Ready;
					if (userClicked)
					{
						failedToLoad.Trigger();	
					}
				}
				if (saveClass.cloudState == CloudState.Saving)
				{
					saveClass.cloudState = CloudState.Ready;
					failedToSave.Trigger();	
				}
			}
		} 
		
		// The startup pass loads, saves once loading completes, then stops. It stops early on
		// out-of-sync data, a failed load or a timed-out load or save.
		if (IsAuthenticated && autoLoadSave && !userClicked)
		{
				// The automatic calls pass false, so userClicked stays false and the pass keeps
				// running.
				switch( autoLoadSaveState)
				{
					case CloudState.Ready:
						autoLoadSaveState = CloudState.Loading;
						LoadClicked(null, false);
						break;
					case CloudState.Loading:
					if (saveClass.dataOutOfSync==true || saveClass.cloudState == CloudState.LoadingFailed || saveClass.cloudState == CloudState.Ready)
					{
						if (saveClass.dataOutOfSync)
						{
							autoLoadSave = false;
							finishedCloudAccess.Trigger();
							// data out of sync, then we stop making this calls and reset all the data and continue from step 0
							saveClass.loadComplete = false;
							saveClass.saveComplete = false;
							saveClass.cloudState = CloudState.Ready;
						} else
						{
							autoLoadSave = false;
							finishedCloudAccess.Trigger();
							// loading failed - no problem. If auto, then we stop our calls. otherwise we keep on going until success
						}
					} else 
					{
						accessingCloud.Trigger();
					}
					// With no out-of-sync flag, a completed load moves the pass to saving in the
					// same frame.
					if (saveClass.cloudState == CloudState.LoadingComplete)
					{
						autoLoadSaveState = CloudState.Saving;
						SaveClicked(null, false);
					}
					break;
					case CloudState.Saving:
						// Ready means the timeout above reset the state.
						if (saveClass.cloudState == CloudState.SavingComplete || saveClass.cloudState == CloudState.SavingFailed || saveClass.cloudState == CloudState.Ready)
						{
							autoLoadSave = false;
							finishedCloudAccess.Trigger();	
							if (saveClass.saveComplete && saveClass.saveSuccess)
								dataUpToDate.Trigger();
							// lets reset the status variables for the next time
							saveClass.loadComplete = false;
							saveClass.saveComplete = false;
							// Records the coins so that the change check can start the next save.
							lastSavedMoney = GlobalStatistics.AllaMynt;
						} else
						{
							accessingCloud.Trigger();	
						}
						break;
					}
		} else 
		{
			if (saveClass.cloudState == CloudState.LoadingFailed)
			{
				saveClass.cloudState = CloudState.Ready;
				finishedCloudAccess.Trigger();
				if (userClicked)
				{
					failedToLoad.Trigger();	
				}
			}
			if (saveClass.cloudState == CloudState.SavingFailed)
			{
				saveClass.cloudState = CloudState.Ready;
				finishedCloudAccess.Trigger();
				failedToSave.Trigger();	
			}
			// The prompt is shown once and the flag cleared, while loadedData stays for
			// LoadConfirmClicked; the return skips save handling this frame.
			if (saveClass.dataOutOfSync == true)
			{
				saveClass.loadComplete = false;
				saveClass.saveComplete = false;
				finishedCloudAccess.Trigger();
				saveClass.dataOutOfSync = false;
				if (buttonLoadTimer!=null)
					buttonLoadTimer.Reset();
				doYouWantToLoad.Trigger();	
				return;
			} else if (saveClass.loadComplete)
			{
				finishedCloudAccess.Trigger();
				saveClass.loadComplete = false;
				if (saveClass.loadSuccess)
				{
					successLoading.Trigger();	
					dataUpToDate.Trigger();	
				} else
					if (userClicked)
					{
						failedToLoad.Trigger();	
					}
			}
			if (saveClass.saveComplete)
			{
				finishedCloudAccess.Trigger();
				saveClass.saveComplete = false;
				if (saveClass.saveSuccess)
				{
					if (userClicked)
					{
						successSaving.Trigger();	
					}
					dataUpToDate.Trigger();
				} else
					if (userClicked)
					{
						failedToSave.Trigger();	
					}
				lastSavedMoney = GlobalStatistics.AllaMynt;
			}
			
			// Example: 500 saved and 520 now. Resetting to -1 makes this fire once, and the
			// automatic pass resumes at the Saving stage.
			if  (lastSavedMoney>=0 && (lastSavedMoney != GlobalStatistics.AllaMynt))
			{
				lastSavedMoney = -1;
				autoLoadSave = true;
				accessingCloud.Trigger();	
				autoLoadSaveState = CloudState.Saving;
				userClicked = false;
				SaveClicked(null, false);
			}
		}
	}
#endregion

}
