// Stand-in for the Google Play Games plugin (a sign-in service, not rebuilt): a local player who
// signs in at once; achievements, increments and scores are recorded; saved games are kept in
// memory by file name. Callbacks answer at once.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instance = new PlayGamesPlatform();
		static PlayGamesPlatform() { Engine.Resetting += () => instance = new PlayGamesPlatform(); }

		bool signedIn;
		readonly SavedGameClient savedGames = new SavedGameClient();
		/// <summary>What the game reported: achievement progress, summed increments, scores by board.</summary>
		public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
		public readonly Dictionary<string, int> Increments = new Dictionary<string, int>();
		public readonly List<KeyValuePair<string, long>> Scores = new List<KeyValuePair<string, long>>();

		/// <summary>The cloud: saved games by file name. Kept across app restarts.</summary>
		public static readonly Dictionary<string, SavedGame> Cloud = new Dictionary<string, SavedGame>();

		public static PlayGamesPlatform Instance { get { return instance; } }
		/// <summary>
		/// The configuration is ignored here, unlike the real plugin, which applies it to the
		/// client that Activate later uses.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }
		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			return instance;
		}

		public ISavedGameClient SavedGame { get { return savedGames; } }
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }
		/// <summary>
		/// Signs in at once and always reports success in this stub; the real plugin can fail or
		/// need the player to act before the callback runs.
		/// </summary>
		public void Authenticate(Action<bool> callback) { signedIn = true; callback(true); }
		public void SignOut() { signedIn = false; }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (signedIn) Achievements[achievementID] = progress;
			callback(signedIn);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			int sum;
			Increments.TryGetValue(achievementID, out sum);
			if (signedIn) Increments[achievementID] = sum + steps;
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn) Scores.Add(new KeyValuePair<string, long>(board, score));
			callback(signedIn);
		}

		/// <summary>
		/// Both views are empty bodies in this stub, while the real plugin shows the Play Games
		/// achievements and leaderboard screens.
		/// </summary>
		public void ShowAchievementsUI() { }
		public void ShowLeaderboardUI() { }
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames() { return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success, TimeoutError, InternalError, AuthenticationError, BadInputError }
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal, UseUnmerged }

	public interface ISavedGameMetadata { string Description { get; } }

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void Delete(ISavedGameMetadata metadata);
	}

	public class SavedGameMetadataUpdate
	{
		internal string description;
		internal TimeSpan? playedTime;

		public class Builder
		{
			readonly SavedGameMetadataUpdate update = new SavedGameMetadataUpdate();
			public Builder WithUpdatedPlayedTime(TimeSpan played) { update.playedTime = played; return this; }
			public Builder WithUpdatedDescription(string description) { update.description = description; return this; }
			public SavedGameMetadataUpdate Build() { return update; }
		}
	}

	/// <summary>A saved game in the cloud: its file name, description, played time and data.</summary>
	public class SavedGame : ISavedGameMetadata
	{
		public string Filename;
		public string Description { get; set; } = "";
		public TimeSpan TotalTimePlayed;
		public byte[] Data = new byte[0];
	}

	class SavedGameClient : ISavedGameClient
	{

		/// <summary>
		/// The data source and conflict strategy are ignored here; the real client reads by the
		/// source and resolves conflicting saves by the strategy.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!PlayGamesPlatform.Instance.authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
			SavedGame game;
			if (!PlayGamesPlatform.Cloud.TryGetValue(filename, out game)) PlayGamesPlatform.Cloud[filename] = game = new SavedGame { Filename = filename };
			callback(SavedGameRequestStatus.Success, game);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			var game = (SavedGame)metadata;
			if (update.description != null) game.Description = update.description;
			if (update.playedTime.HasValue) game.TotalTimePlayed = update.playedTime.Value;
			game.Data = (byte[])data.Clone();
			PlayGamesPlatform.Cloud[game.Filename] = game;
			callback(SavedGameRequestStatus.Success, game);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback)
		{
			callback(SavedGameRequestStatus.Success, (byte[])((SavedGame)metadata).Data.Clone());
		}

		public void Delete(ISavedGameMetadata metadata) { PlayGamesPlatform.Cloud.Remove(((SavedGame)metadata).Filename); }
	}
}
