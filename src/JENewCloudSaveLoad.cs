/*
 * Keeps the game's local save data in step with Google Play Games saved games, from inside a Unity
 * component. OnEnable may start sign-in and hooks the UI buttons to handlers, while Update runs an
 * hourly automatic save and raises the status triggers. A save opens a named saved game,
 * serializes local data through JEGameDataSerializer, then commits the bytes with playtime and
 * description metadata. A load shows the platform picker, opens and reads the chosen file, writes
 * it back through the serializer and reloads scene 0. The shared working flag blocks a new save or
 * load while one is running, and saving and saveFileSelected tell the shared open callback which
 * branch to take.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.System.Security;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class JENewCloudSaveLoad : MonoBehaviour
{
	/// <summary>
	/// Called from OnEnable when other code has assigned it.
	/// </summary>
	public static Action windowsCloudLoad = null;
	public static Action<string> windowsCloudSave = null;

	public ButtonClicked signInButton;
	public ButtonClicked signOutButton;
	public ButtonClicked loadData;
	public ButtonClicked loadNewerData;
	public ButtonClicked saveData;
	/// <summary>
	/// Set by CloudData, cleared by WriteData, and read in each idle Update to fire
	/// newerSaveAvailable.
	/// </summary>
	public static bool newerCloudSaveAvailable = false;
	public bool testData = false;
	public bool debugFakeData = false;
	public bool debugLoad = false;
	public bool debugSave = false;
	
	public OnTriggerInteraction newerSaveAvailable,
		dataSavedTrigger,
		dataSavedSuccessTrigger,
		dataSavedFailedTrigger,
		onStartedLoading,
		onLoadingEnded,
		onStartedSaving,
		onEndedSaving,
		isSignedIn,
		isSignedOut,
		isWorking,
		isWorkingCompleted;
	public static readonly String STEAM_SAVEFILE = "savefile";
	[System.NonSerialized]
	private bool working = false;
	
	/// <summary>
	/// Returns DateTime.MinValue when no save time has been stored, so the hourly check in Update
	/// passes at once.
	/// </summary>
	public static DateTime LastCloudSave {
		get { return JEDataAccess.GetDateTime("cloudLastSave", DateTime.MinValue); }
	}
	
	public static bool TriedToSignIn {
		get { return JEDataAccess.GetBool("triedSignIn"); }
		set { JEDataAccess.SetBool("triedSignIn", value); }
	}
	
	public static bool AutoSignIn {
		get { return JEDataAccess.GetBool("autoSignIn"); }
		set { JEDataAccess.SetBool("autoSignIn", value); }
	}

	/// <summary>
	/// Stores now plus extra seconds as the last save time. A positive value pushes the next
	/// automatic save later and a negative value brings it closer.
	/// </summary>
	public static void SetSaveDate(double extra=1){
		JEDataAccess.SetDateTime("cloudLastSave",DateTime.UtcNow.AddSeconds(extra)); 
	}

	private static string LastCloudData = null;
	/// <summary>
	/// Keeps the string only when it is longer than 5 characters and the serializer reports its
	/// bytes as a newer version; otherwise the flag stays cleared.
	/// </summary>
	public static void CloudData(string currentData){
		newerCloudSaveAvailable = false;
		if(currentData.Length>5 && JEGameDataSerializer.NewVersion(GetBytes(currentData))){
			LastCloudData = currentData;
			newerCloudSaveAvailable = true;
		}
	}
	private void Awake(){
		Init ();
	}

	private static String clouDataToWrite;
	void OnEnable(){
		try{
			if(Authenticated){
			}
		}catch(Exception e){
		}
		// On the very first enable, the save time is set to now so the hourly timer does not start
		// from MinValue. Later enables sign in only if a successful login set AutoSignIn and
		// SignOut has not cleared it.
		if(!TriedToSignIn || AutoSignIn){
			if(!TriedToSignIn)SetSaveDate();
			TriedToSignIn = true;
			Authenticate();
		}
		if(windowsCloudLoad!=null)windowsCloudLoad();
		if(loadData!=null)loadData.OnFullButtonClick+=LoadNotificationStatus;
		if(saveData!=null)saveData.OnFullButtonClick+=SaveNotificationStatus;
		if(loadNewerData!=null)loadNewerData.OnFullButtonClick+=LoadNotificationStatus;
		if(signInButton!=null)signInButton.OnFullButtonClick+=SignInExtra;
		if(signOutButton!=null)signOutButton.OnFullButtonClick+=SignOutExtra;
	}


	/// <summary>
	/// While an operation runs, isWorking fires every frame. Once idle, isWorkingCompleted fires,
	/// and reading Authenticated also fires the signed-in or signed-out trigger.
	/// </summary>
	void Update(){
		if(working){
			isWorking.Trigger();
		}else{
			isWorkingCompleted.Trigger();
			if(Authenticated){
				// With no stored time, the 6-hour branch stores now minus 3300 s. At the next
				// check, that time plus 60 minutes is now plus 5 minutes, so the automatic save
				// runs about 5 minutes later.
				if(LastCloudSave.AddMinutes(60) < DateTime.UtcNow){
					if(LastCloudSave.AddHours(6)<DateTime.UtcNow){
						Debug.Log("Postpone cloud save 5 minutes. More than 6 hours since last access.");
						SetSaveDate(-3300);
						return;
					}
					else SaveNotificationStatus(null,false);
				}			
			}
			if(newerCloudSaveAvailable) newerSaveAvailable.Trigger();
		}
	}
	
	void SignOutExtra(ButtonClicked sender, bool Clicked){
		if(Authenticated){
			SignOut();
		}
	}
	void SignInExtra(ButtonClicked sender, bool Clicked){
		if(!Authenticated){
			Authenticate();
			return;
		}
	}
	/// <summary>
	/// Ignored while busy. When not signed in, it starts sign-in instead of saving. An empty stored
	/// file name makes SaveCurrent generate a new one.
	/// </summary>
	void SaveNotificationStatus(ButtonClicked sender,bool Clicked){
		if(working)return;
		if(!Authenticated){
			Authenticate();
			return;
		}

		dataSavedTrigger.Trigger();
		working = true;
		SaveCurrent(string.IsNullOrEmpty(saveFileName));
		// Runs after OpenSavedGame's name setter pushed the timer 60 s ahead, so the next
		// automatic save is timed from now plus 1 s.
		SetSaveDate();

	}
	/// <summary>
	/// Opens the picker without create-new, so saving is false and the open callback takes the load
	/// branch.
	/// </summary>
	void LoadNotificationStatus(ButtonClicked sender,bool Clicked){
		if(working)return;
		if(!Authenticated){
			Authenticate();
			return;
		}
		ShowSelectUI(false);
	}

	/// <summary>
	/// Deserializes the string that LoadLatest stored, converting it back to bytes first; the
	/// completion callback DataLoaded reloads scene 0. It then persists the data, rereads level
	/// statistics, clears the newer-save flag and resets the timer.
	/// </summary>
	public static void WriteData(){
		JEGameDataSerializer.DeserializeData(new  JEGameDataSerializer.CloudSaveLoadHolder(){completed = DataLoaded}, GetBytes(clouDataToWrite));
		JEDataAccess.Save();
		GlobalStatistics.ReadLevelFile(0);
		newerCloudSaveAvailable = false;
		SetSaveDate();
	}
	public static void DataLoaded(JEGameDataSerializer.CloudSaveLoadHolder h){
		Application.LoadLevel(0);
	}
	public bool LoadLatest(String data){
		clouDataToWrite = data;
			WriteData ();
		return true;
	}

	/// <summary>
	/// Every change of the remembered file name also moves the next automatic save 60 s ahead.
	/// </summary>
	public string saveFileName {
		get { return JEDataAccess.GetString("cloudsaveFileName"); }
		set {
			SetSaveDate(60);
			JEDataAccess.SetString("cloudsaveFileName", value);
		}
	}
	
	
	private bool mAuthenticating = false;
	private string mAutoSaveName = null;
	private string mAuthProgressMessage = "Authenticating";

    public bool Authenticating
    {
        get{
            return mAuthenticating;
        }
    }

	/// <summary>
	/// Reading this property fires isSignedIn or isSignedOut each time, so every check also updates
	/// the UI.
	/// </summary>
	public bool Authenticated{
		get {
			if(!Social.Active.localUser.authenticated){
				isSignedOut.Trigger();
			}
			else{
				isSignedIn.Trigger();
			}
			return Social.Active.localUser.authenticated;
		}
	}
	
	/// <summary>
	/// Clearing AutoSignIn stops OnEnable from signing in automatically next time. The cast relies
	/// on Init having activated PlayGamesPlatform as Social.Active.
	/// </summary>
	public void SignOut(){
		AutoSignIn = false;
		mAuthenticating = false;
			((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
		isSignedOut.Trigger();
	}

	/// <summary>
	/// Init runs first so the platform is active. mAuthenticating blocks overlapping requests until
	/// the callback clears it. On success with no remembered file name, FetchAll checks for
	/// existing saves.
	/// </summary>
	public void Authenticate(){
		Init ();
		if(Authenticated || mAuthenticating) 
		{
			Debug.LogWarning("Ignoring repeated call to Authenticate().");
			return;
		}
		
		// Sign in with Google Play Games
		mAuthenticating = true;
		Social.localUser.Authenticate((bool success) => 
		                              {
			mAuthenticating = false;
			if (success) {
				Debug.Log("Login successful!");
				AutoSignIn = true;
				isSignedIn.Trigger();

				if(string.IsNullOrEmpty(saveFileName))
					FetchAll();
			}
			else {
				isSignedOut.Trigger();
				Debug.LogWarning("Failed to sign in with Google Play Games.");
			}
		});
	}

	// Initializes the Google+ Games SDK.
	public void Init()
	{
		// initialized is static, so the SDK is configured once per process even across several
		// instances. EnableSavedGames is needed for the SavedGame client used below.
		if(initialized )return;

		var config = new PlayGamesClientConfiguration.Builder ()
		.EnableSavedGames ()
		.Build();
		
		// Initialize PlayGamesPlatform instance with the new configuration
		PlayGamesPlatform.InitializeInstance(config);
		
		// Activate the Google+ Games SDK:
		PlayGamesPlatform.Activate();
		Debug.Log("GPG initalized");
		initialized = true;
	}

	private bool saving;
	private bool saveFileSelected;
	/// <summary>
	/// createNew both allows a new slot and sets saving mode, which OnSavedGameSelected and
	/// OnSavedGameOpened read later. At most 4 entries are shown.
	/// </summary>
	void ShowSelectUI(bool createNew)
	{
		uint maxNumToDisplay = 4;
		bool allowCreateNew = createNew;
		saving = createNew;
		bool allowDelete = true;
		Debug.Log ("Show Selection UI");
		if(saving)onStartedSaving.Trigger();
		else onStartedLoading.Trigger();

		working = true;
		PlayGamesPlatform.Instance.SavedGame.ShowSelectSavedGameUI(
			saving?"Select saved game to save":"Select saved game to load",
			maxNumToDisplay,
			allowCreateNew,
			allowDelete,
			OnSavedGameSelected);
	}
	
	
	public Texture2D _savedImage;
	
	/// <summary>
	/// Clearing saveFileSelected routes OnSavedGameOpened to the serialize-and-commit branch. A
	/// generated name is "save" plus the binary form of the local time.
	/// </summary>
	public void SaveCurrent(bool generateSaveFile=false)
	{
		saving = true;
		saveFileSelected = false;
		if (generateSaveFile)saveFileName = "save" + DateTime.Now.ToBinary ();
		OpenSavedGame(saveFileName);
	}
	
	public void FetchAll()
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.FetchAllSavedGames(
			DataSource.ReadCacheOrNetwork,
			OnFetchedSavedGame);
	}

	/// <summary>
	/// Only a successful, non-empty list fires newerSaveAvailable; the static newer-save flag is
	/// left unchanged.
	/// </summary>
	public void OnFetchedSavedGame(SavedGameRequestStatus status, List<ISavedGameMetadata> games)
	{
		if(status == SavedGameRequestStatus.Success && games!= null && games.Count>0)
		{
			Debug.Log("Found saved games: " + games.Count);
			newerSaveAvailable.Trigger();
		}
	}
	
	
	/// <summary>
	/// A cancel or error ends the operation and clears working. A chosen slot with an empty name
	/// while saving, such as a new slot, gets a generated name.
	/// </summary>
	public void OnSavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
	{
		if (status == SelectUIStatus.SavedGameSelected)
		{
			saveFileSelected = true;
			// handle selected game save
			string filename = game.Filename;
			Debug.Log("opening saved game:  " + game);
			if(saving && string.IsNullOrEmpty(filename)){
				filename = "save" + DateTime.Now.ToBinary ();
			}
			OpenSavedGame(filename);
		}
		else
		{
			if(!saving)onLoadingEnded.Trigger();
			else onEndedSaving.Trigger();

			working = false;
			
			// handle cancel or error
		}
	}    
	/// <summary>
	/// Stores the name first, then opens the file. When versions conflict, the one with the longest
	/// playtime is kept.
	/// </summary>
	private void OpenSavedGame(string filename)
	{
		saveFileName = filename;
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.OpenWithAutomaticConflictResolution(
			filename,
			DataSource.ReadCacheOrNetwork,
			ConflictResolutionStrategy.UseLongestPlaytime,
			OnSavedGameOpened);
	}

	/// <summary>
	/// Only an open started from the load picker reads data. Every other successful open serializes
	/// local data under the next saveVersion (stored value defaults to 0), and completion hands the
	/// game and bytes to SaveGame.
	/// </summary>
	public void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		Debug.Log ("Save File Opened status : " + status.ToString());

		if(status == SavedGameRequestStatus.Success)
		{
			working = true;
			if(!saving && saveFileSelected){
				if(game!=null)
				{
					saveFileName = game.Filename;
				}

				if(game == null || string.IsNullOrEmpty(saveFileName)){
					Debug.Log("Save File Opened : Loading stopped(empty file)");

					onLoadingEnded.Trigger();
					working = false;
				}else {
					Debug.Log("Save File Opened : Loading stopped(empty file)");
					LoadGameData(game);
				}
			}
			else{
				JEGameDataSerializer.SerializeData(new JEGameDataSerializer.CloudSaveLoadHolder(){completed = SerializationCompleted,game=game},JEDataAccess.GetInt("saveVersion",0)+1,0,new byte[10000]);
			}
		}
		else{
			if(!saving && saveFileSelected)onLoadingEnded.Trigger();
			else onEndedSaving.Trigger();
			
			working = false;
			
		}
		// Reset so that a later open started by SaveCurrent is not treated as a picker load.
		if(saveFileSelected)saveFileSelected = false;
	}

	void SerializationCompleted(JEGameDataSerializer.CloudSaveLoadHolder h){
		// AllGameTime is taken as seconds; for example 3700 gives a playtime of 1 h 1 min 40 s.
		SaveGame(h.game,h.mySaveState,new System.TimeSpan(0,0,GlobalStatistics.AllGameTime));
	}

	private void SaveGame(ISavedGameMetadata game,byte[] savedData,System.TimeSpan totalPlaytime)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder()
			.WithUpdatedPlayedTime(totalPlaytime)
				.WithUpdatedDescription("Saved at " + DateTime.Now + " Stars " + GlobalStatistics.Stjarnor + " Coins " + GlobalStatistics.AllaMynt)
				.Build();
		
		savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
		
	}
	
	
	/// <summary>
	/// working is cleared first, so the next Update sees the component idle whatever the outcome.
	/// </summary>
	public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		working = false;
		if(status == SavedGameRequestStatus.Success)
		{
			dataSavedSuccessTrigger.Trigger();
			
		}else{
			dataSavedFailedTrigger.Trigger();
			// handle error
		}
		onEndedSaving.Trigger();
	}

	/// <summary>
	/// Caches the first capture in _savedImage and reuses it afterwards.
	/// </summary>
	private Texture2D savedImage {
		get {
			if (_savedImage==null) 
			{
				_savedImage = getScreenshot();
			}
			return _savedImage;
		}
	}

	public Texture2D getScreenshot()
	{
		Texture2D screenshot = new Texture2D(1024, 700);
		screenshot.ReadPixels(new Rect(0f, 0f, Screen.width, ((Screen.width/1024)*700)), 0, 0);
		return screenshot;
	}
	
	private void LoadGameData(ISavedGameMetadata game)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
	}

	/// <summary>
	/// Any exception while converting or writing ends loading and clears working. On success
	/// working stays set, since WriteData's completion reloads the scene.
	/// </summary>
	public void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
	{
		if(status == SavedGameRequestStatus.Success)
		{
			try{
				if(!LoadLatest(GetString(data))){
					working = false;
				}
			}
			catch(Exception e){
				working = false;
				onLoadingEnded.Trigger();
			}
		}
		else {
			working = false;
			onLoadingEnded.Trigger();
		}
	}
	
	
	
	
	/// <summary>
	/// Copies the raw UTF-16 code units at 2 bytes per character, so "ab" becomes 4 bytes.
	/// GetString reverses this and expects an even byte count like the one produced here.
	/// </summary>
	private static byte[] GetBytes(string str)
	{
		byte[] bytes = new byte[str.Length * 2];
		System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
		return bytes;
	}
	
	private static string GetString(byte[] bytes)
	{
		char[] chars = new char[bytes.Length / 2];
		System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
		return new string(chars);
	}

	// NOT IMPLEMENTED
	private static bool initialized = false;
	internal static bool SaveFile(string filename, byte[] bytes)
	{
		return false;
	}
	
	internal static bool HasFile(string filename)
	{
		return false;
	}
	
	internal static byte[] ReadFile(string filename)
	{
		byte[] fileContents = null;
		return fileContents;
	}
	
	
	internal static void DeleteFile(string filename)
	{
	}
	
	internal static string[] GetFiles(){
		return null;
	}
	
}
