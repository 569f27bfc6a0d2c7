// Stand-in for the Google Play Games plug-in's saved games: named saves with their data,
// description and play time, kept in memory. The player's pick in the selection UI is what the
// host put in nextSelection (null closes the UI).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success, TimeoutError, InternalError, AuthenticationError, BadInputError }

	public enum SelectUIStatus { SavedGameSelected, UserClosedUI, InternalError, TimeoutError, AuthenticationError, BadInputError }

	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
	}

	public class SavedGameMetadataUpdate
	{
		public string description;
		public TimeSpan? playedTime;

		public class Builder
		{
			readonly SavedGameMetadataUpdate built = new SavedGameMetadataUpdate();

			public Builder WithUpdatedDescription(string description)
			{
				built.description = description;
				return this;
			}

			public Builder WithUpdatedPlayedTime(TimeSpan playedTime)
			{
				built.playedTime = playedTime;
				return this;
			}

			public SavedGameMetadataUpdate Build() { return built; }
		}
	}

	public interface ISavedGameClient
	{
		void ShowSelectSavedGameUI(string prompt, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
		void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	public class SavedGame : ISavedGameMetadata
	{
		public string Filename { get; internal set; }
		public string Description { get; internal set; } = "";
		public TimeSpan TotalTimePlayed { get; internal set; }
		public byte[] data = new byte[0];
	}

	public class SavedGameClient : ISavedGameClient
	{
		public readonly Dictionary<string, SavedGame> games = new Dictionary<string, SavedGame>();
		/// <summary>The save the player picks in the selection UI ("" for a new one, null to close it).</summary>
		public string nextSelection;

		public void ShowSelectSavedGameUI(string prompt, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
		{
			if (nextSelection == null || (nextSelection == "" && !showCreateSaveUI) || (nextSelection != "" && !games.ContainsKey(nextSelection)))
				callback(SelectUIStatus.UserClosedUI, null);
			else
				callback(SelectUIStatus.SavedGameSelected, nextSelection == "" ? new SavedGame { Filename = "" } : games[nextSelection]);
		}

		public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
		{
			// The data source is ignored in this stub, so every call returns all saves held in
			// memory; the plug-in reads from its cache or the network as the source asks.
			callback(SavedGameRequestStatus.Success, games.Values.Cast<ISavedGameMetadata>().ToList());
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (string.IsNullOrEmpty(filename)) { callback(SavedGameRequestStatus.BadInputError, null); return; }
			// The resolution strategy is ignored in this stub, which has no conflicting versions;
			// the plug-in uses it to settle conflicts when opening.
			if (!games.ContainsKey(filename)) games[filename] = new SavedGame { Filename = filename };
			callback(SavedGameRequestStatus.Success, games[filename]);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			var game = (SavedGame)metadata;
			game.data = updatedBinaryData;
			if (updateForMetadata.description != null) game.Description = updateForMetadata.description;
			if (updateForMetadata.playedTime.HasValue) game.TotalTimePlayed = updateForMetadata.playedTime.Value;
			callback(SavedGameRequestStatus.Success, game);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			completedCallback(SavedGameRequestStatus.Success, ((SavedGame)metadata).data);
		}
	}
}
