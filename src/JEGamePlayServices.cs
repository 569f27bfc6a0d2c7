using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Signs the player in to the game services at start; hasSignedIn is set once the player is
/// signed in.
/// </summary>
public class JEGamePlayServices : MonoBehaviour
{
	public static bool hasSignedIn = false;

	void Start()
	{
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(result => { if (result) hasSignedIn = true; });
	}
}
