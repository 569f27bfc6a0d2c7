// Stand-in for the Google Play Games plug-in's social platform: the engine's in-memory platform
// under the plug-in's name; Activate makes it the active one.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform instance;

		static PlayGamesPlatform() { Host.Resetting += () => instance = null; }

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId) { leaderboardsShown.Add(leaderboardId); }
	}
}
