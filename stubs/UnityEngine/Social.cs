// Stand-in for UnityEngine.Social and its platforms: the active platform's local user signs in
// at once, and the scores and achievement progress reported while signed in are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	/// <summary>The engine's local platform: what was reported stays in memory.</summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		public readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		/// <summary>The leaderboards the player was shown, "" for all of them.</summary>
		public readonly List<string> leaderboardsShown = new List<string>();

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; protected set; }
		public string userName { get { return authenticated ? "Player" : ""; } }

		public virtual void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
			{
				if (!scores.ContainsKey(board)) scores[board] = new List<long>();
				scores[board].Add(score);
			}
			callback?.Invoke(authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (authenticated) achievements[achievementID] = progress;
			callback?.Invoke(authenticated);
		}

		public void ShowLeaderboardUI() { leaderboardsShown.Add(""); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();

		static Social() { Host.Resetting += () => Active = new Local(); }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
