// Stand-in for the Google Play Games plug-in's social platform: the engine's in-memory platform
// under the plug-in's name (Activate makes it the active one), with sign-out, the cloud save
// slots of the older API and the saved games of the newer one, all kept in memory.
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform instance;

		static PlayGamesPlatform() { Host.Resetting += () => instance = null; }

		/// <summary>
		/// The cloud slots. Writing one directly stands for another device saving there: this
		/// client's next UpdateState of the slot then meets a conflict.
		/// </summary>
		public readonly Dictionary<int, byte[]> slots = new Dictionary<int, byte[]>();
		readonly Dictionary<int, byte[]> synced = new Dictionary<int, byte[]>();
		/// <summary>Off: cloud requests are taken and never answered, as over a dead network.</summary>
		public bool responding = true;
		public PlayGamesClientConfiguration configuration;

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public ISavedGameClient SavedGame { get; } = new SavedGameClient();

		public static void InitializeInstance(PlayGamesClientConfiguration config) { Instance.configuration = config; }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId) { leaderboardsShown.Add(leaderboardId); }

		public bool IsAuthenticated() { return authenticated; }

		public void SignOut() { authenticated = false; }

		public void LoadState(int slot, OnStateLoadedListener listener)
		{
			if (!responding) return;
			slots.TryGetValue(slot, out byte[] data);
			synced[slot] = data;
			listener.OnStateLoaded(authenticated, slot, data);
		}

		/// <summary>
		/// Saves the data in the slot; when another device wrote the slot since this client last
		/// read or wrote it, the listener resolves the conflict first.
		/// </summary>
		public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
		{
			if (!responding) return;
			if (!authenticated) { listener.OnStateSaved(false, slot); return; }
			slots.TryGetValue(slot, out byte[] server);
			synced.TryGetValue(slot, out byte[] known);
			if (server != null && server != known) data = listener.OnStateConflict(slot, data, server);
			slots[slot] = synced[slot] = data;
			listener.OnStateSaved(true, slot);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
		void OnStateLoaded(bool success, int slot, byte[] data);
		byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);
		void OnStateSaved(bool success, int slot);
	}

	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

	public class PlayGamesClientConfiguration
	{
		public bool savedGamesEnabled;

		public class Builder
		{
			readonly PlayGamesClientConfiguration built = new PlayGamesClientConfiguration();

			public Builder EnableSavedGames()
			{
				built.savedGamesEnabled = true;
				return this;
			}

			public PlayGamesClientConfiguration Build() { return built; }
		}
	}
}
