using UnityEngine;
using System.Collections;
using GooglePlayGames;

/// <summary>
/// In principle loads and save from the cloud. What we are saving could essentially be different for IOS, android and windows phone. 
/// Yes, We could design just once, but it is more in spirit of cloud architechture to let each platform handle tasks as it likes it. for example. 
/// We need to save different types of data considering platform access speed and security. But that is for later
/// </summary>
public class JEIOSCloud : MonoBehaviour 
{
	public bool error = false;
	public string results;
	
	private byte[] cSaveState;
	public JECloudSaveLoad.SaveLoadClass caller;


	/// <summary>
	/// Save and load both use slot 0, so they address the same cloud block. Results come back
	/// through the caller's listener methods.
	/// </summary>
	public void SaveData(byte[] cSaveState, JECloudSaveLoad.SaveLoadClass caller)
	{
		this.caller = caller;
		error = false;
		this.cSaveState = cSaveState;
		StartCoroutine(SaveFile() );
	}
	
	public void LoadData(JECloudSaveLoad.SaveLoadClass caller)
	{
		this.caller = caller;
		error = false;
		StartCoroutine(LoadFile() );
	}
	
	
	private IEnumerator SaveFile()
	{
		int slot = 0;
		((PlayGamesPlatform)Social.Active).UpdateState (slot, cSaveState, this.caller);
		yield break;
	}
	
	
	private IEnumerator LoadFile()
	{
		// Marks the player as signed in before the cloud read. OnAuthLoad checks this flag.
		JEGamePlayServices.hasSignedIn = true;
		int slot = 0;
		((PlayGamesPlatform)Social.Active).LoadState(slot, this.caller);
		yield break;
	}
	
	public static JEIOSCloud refInstance;
}
