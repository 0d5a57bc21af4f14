/*
 * Wraps Google Play Games sign-in, achievements, leaderboards and cloud saves behind one shared
 * instance reached through Instance. Authenticate configures and activates the platform with saved
 * games enabled, and on success opens the cloud save named by GameDataScript.cloudDataFileName.
 * Cloud saves then follow a chain of callbacks. A file is opened with automatic conflict
 * resolution, and the callback either commits the local prefs bytes through SaveGameGPG or reads
 * the stored bytes into GameDataScript.ParseCloudData. The save description carries a timestamp
 * after an equals sign, which OnSavedGameOpened compares with the local one to choose a direction.
 * Achievement increments are buffered until FlushAchievements sends them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class GameManager
{
	private int mLevel;
	private GameProgress mProgress;
	
	private string mAuthProgressMessage = "Signing In";
	
	private bool mAuthenticating;
	
	/// <summary>
	/// Remembers achievements already reported, so UnlockAchievement sends each ID at most once;
	/// nothing here ever clears it.
	/// </summary>
	private Dictionary<string, bool> mUnlockedAchievements 	= new Dictionary<string, bool>();
	/// <summary>
	/// Holds step counts per achievement ID. IncrementAchievement sums into it, and
	/// FlushAchievements empties it once signed in.
	/// </summary>
	private Dictionary<string, int> mPendingIncrements 		= new Dictionary<string, int>();
	
	private int mHighestPostedScore;
	
	private string mAutoSaveName = "Autosaved";
	
	/// <summary>
	/// Together with mLoadedTime, this feeds TotalPlayingTime, which adds the time elapsed since
	/// mLoadedTime to this stored span.
	/// </summary>
	private TimeSpan mPlayingTime;
	private DateTime mLoadedTime;
	
	private Texture2D mScreenImage;
	
	/// <summary>
	/// private consructor initialises any member variables before first use
	/// </summary>
	private GameManager ()
	{
	}


	/// <summary>
	/// Created when the class is first used; the private constructor keeps it the only instance.
	/// </summary>
	static GameManager sInstance = new GameManager ();
	
	public static GameManager Instance {
		get{ 
			return sInstance;
		}
	}
	
	public int Level {
		get{ return mLevel; }
	}
	
	/// <summary>
	/// Copies the current screen into mScreenImage with ReadPixels, which reads from the active
	/// render target.
	/// </summary>
	public void CaptureScreenshot ()
	{
		mScreenImage = new Texture2D (Screen.width, Screen.height);
		mScreenImage.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		// Apply uploads the pixels just read, so the texture can be drawn with them.
		mScreenImage.Apply ();
		
		Debug.Log ("Captured screen: " + mScreenImage);
	}
	
	/// <summary>
	/// Unlocks the achievement.
	/// </summary>
	/// <param name='achId'>
	/// Identifier for achievement
	/// </param>
	public void UnlockAchievement (string achId)
	{
		// Calls made while signed out are dropped, not queued. The ID is marked unlocked as soon
		// as the report is sent, before the callback says whether it succeeded.
		if (Authenticated && !mUnlockedAchievements.ContainsKey (achId)) {
			Social.ReportProgress (achId, 100, success => {
			});
			mUnlockedAchievements [achId] = true;
		}
	}
	
	public void IncrementAchievement (string achId, int steps)
	{
		if (mPendingIncrements.ContainsKey (achId)) {
			// Works whether or not the user is signed in. For example, calling with 2 and then
			// with 3 for the same ID leaves 5 pending, and nothing is sent until
			// FlushAchievements.
			steps = steps + mPendingIncrements [achId];
		}
		mPendingIncrements [achId] = steps;
	}
	
	public void FlushAchievements ()
	{
		if (Authenticated) {
			// Each pending total goes out in one IncrementAchievement call. When signed out, the
			// totals stay pending for a later flush.
			foreach (string achId in mPendingIncrements.Keys) {
				PlayGamesPlatform platform = (PlayGamesPlatform)Social.Active;
				platform.IncrementAchievement (achId, mPendingIncrements [achId], success => {
				});
			}
			// The clear comes after the loop because removing keys while enumerating the
			// dictionary would throw.
			mPendingIncrements.Clear ();
		}
	}
	
	/// <summary>
	/// Authenticate to Google Play Services
	/// </summary>
	public void Authenticate ()
	{
		// Prevents a second sign-in while one is running or already done. mAuthenticating is set
		// before the request and cleared in its callback.
		if (Authenticated || mAuthenticating) {
			Debug.LogWarning ("Ignoring repeated call to Authenticate().");
			return;
		}
		
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
		
		// InitializeInstance comes before Activate so the platform uses the saved-games
		// configuration.
		PlayGamesPlatform.InitializeInstance (config);
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate ();
		
		mAuthenticating = true;
		// Sign in to Google Play Games
		Social.localUser.Authenticate ((bool success) => {
			mAuthenticating = false;
			if (success) {
				Debug.Log ("Login successful!");
				
				// On success the cloud save is opened so that OnSavedGameOpened can sync it with
				// the local data.
				Instance.OpenSavedGame (GameDataScript.cloudDataFileName);
			} else {
				Debug.LogWarning ("Failed to sign in with Google Play Games.");
			}     
		});
	}
	
	public void OpenSavedGame (string filename)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		// ReadNetworkOnly asks the service rather than a local cache, and on a conflict the copy
		// with the longest playtime is kept. The result arrives in OnSavedGameOpened.
		savedGameClient.OpenWithAutomaticConflictResolution (filename, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
	}
	
	public void OnSavedGameOpened (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success) {
			// handle reading or writing of saved game.
			Debug.Log ("GPG OnSavedGameOpened! " + game.Description);
			// A description without the marker text means SaveGameGPG has not written this file
			// yet, so the local prefs are committed instead.
			if (!game.Description.Contains ("Enemy Gates Saved =")) {
				Debug.Log ("GPG No Cloud Data. Create from Local");
				GameDataScript.SavePlayerPrefsCommit ();
			} else {
				// The description is split at '=' and the second piece is parsed as a date. Text
				// after the marker that is not a date makes DateTime.Parse throw.
				DateTime cloudSavedTime = DateTime.Parse (game.Description.Split (new char[]{ '=' }) [1]);
				DateTime localSavedTime = GameDataScript.getSavedTimeStamp ();
				// A newer cloud time loads the cloud bytes, a newer local time commits the local
				// prefs, and equal times change nothing.
				if (DateTime.Compare (cloudSavedTime, localSavedTime) > 0) {
					GameManager.Instance.LoadGameDataGPG (game);
					Debug.Log ("GPG Use Cloud Data");
				} else if (DateTime.Compare (cloudSavedTime, localSavedTime) < 0) {
					GameDataScript.SavePlayerPrefsCommit ();
					Debug.Log ("GPG Use Local Data");
				} else {
					Debug.Log ("GPG Cloud and Local data in sync");
				}
			}
		} else {
			// handle error
			Debug.Log ("GPG OnSavedGameOpened ERROR!");
		}
	}
	
	public void OpenSavedGameForWriting (string filename)
	{
		if (Authenticated == false) {
			return;
		}
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		// Writing takes two steps: this call opens the file, then OpenSavedGameForWritingOpened
		// commits the bytes.
		savedGameClient.OpenWithAutomaticConflictResolution (filename, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, OpenSavedGameForWritingOpened);
	}
	
	public void OpenSavedGameForWritingOpened (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success) {
			// handle reading or writing of saved game.
			Debug.Log ("GPG OpenSavedGameForWriting! " + game.Description);
			
			// The whole prefs payload from GameDataScript becomes the file contents.
			byte[] bytes = GameDataScript.GetAllPrefsData();
			SaveGameGPG (game, bytes);
		} else {
			// handle error
			Debug.Log ("GPG OpenSavedGameForWriting ERROR!");
		}
	}
	
	public void SaveGameGPG (ISavedGameMetadata game, byte[] savedData)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		
		SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder ();
		// The description puts GameDataScript.saveTime after the marker and the '=' that
		// OnSavedGameOpened splits on, so both formats must stay in step. The played time set here
		// also feeds the longest-playtime conflict rule.
		builder = builder
			.WithUpdatedPlayedTime(GameDataScript.getSavedTotalPlaytime())
			.WithUpdatedDescription( "Enemy Gates Saved =" + GameDataScript.saveTime);
		SavedGameMetadataUpdate updatedMetadata = builder.Build ();
		
		savedGameClient.CommitUpdate (game, updatedMetadata, savedData, OnSavedGameGPGWritten);
	}
	
	public void OnSavedGameGPGWritten (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success) {
			Debug.Log ("GPG OnSavedGameGPGWritten!");
		} else {
			// handle error
			Debug.Log ("GPG OnSavedGameGPGWritten ERROR!");
		}
	}
	
	public void OpenSavedGameForLoading (string filename)
	{
		if (Authenticated == false) {
			return;
		}
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.OpenWithAutomaticConflictResolution (filename, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, OpenSavedGameForLoadingOpened);
	}
	
	public void OpenSavedGameForLoadingOpened (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success) {
			// handle reading or writing of saved game.
			Debug.Log ("GPG OpenSavedGameForLoadingOpened! " + game.Description);
			LoadGameDataGPG (game);
		} else {
			// handle error
			Debug.Log ("GPG OpenSavedGameForLoadingOpened ERROR!");
		}
	}
	
	public void LoadGameDataGPG (ISavedGameMetadata game)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		// Reading needs the metadata returned by an open call; the bytes arrive in
		// OnSavedGameGPGDataRead.
		savedGameClient.ReadBinaryData (game, OnSavedGameGPGDataRead);
	}
	
	// called when binary data from the given saved game has been fully loaded.
	public void OnSavedGameGPGDataRead (SavedGameRequestStatus status, byte[] data)
	{
		if (status == SavedGameRequestStatus.Success) {
			// handle processing the byte array data
			Debug.Log ("GPG OnSavedGameGPGDataRead!");
			GameDataScript.ParseCloudData (data);
		} else {
			// handle error
			Debug.Log ("GPG OnSavedGameGPGDataRead ERROR!");
		}
		
	}
	
	public void DeleteGameData (string filename)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		// Deleting also opens the file first, because Delete needs the metadata that the open
		// returns.
		savedGameClient.OpenWithAutomaticConflictResolution (filename, DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, DeleteSavedGame);
	}
	
	public void DeleteSavedGame (SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success) {
			ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
			savedGameClient.Delete (game);
			Debug.Log ("GPG DeleteSavedGame!");			
		} else {
			// handle error
			Debug.Log ("GPG DeleteSavedGame ERROR!");
		}
	}
	
	public bool Authenticating {
		get {
			return mAuthenticating;
		}
	}
	
	public bool Authenticated {
		get {
			// Reads the sign-in state from whichever social platform is active, so it is live
			// rather than cached.
			return Social.Active.localUser.authenticated;
		}
	} //end authenticated

	/// <summary>
	/// Sign out
	/// </summary>
	public void SignOut ()
	{
		((PlayGamesPlatform)Social.Active).SignOut ();
	}
	
	public string AuthProgressMessage {
		get {
			return mAuthProgressMessage;
		}
	}
	
	/// <summary>
	/// This method shows all leaderboard UI menu.
	/// </summary>
	public void ShowAllLeaderboardUI ()
	{
		if (Authenticated) {
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI ();
		} else {
			// When signed out, this starts sign-in instead of showing the UI, so the caller has to
			// ask again afterwards.
			Authenticate ();
		}
	}
	
	public void ShowLeaderboardUI ()
	{
		if (Authenticated) {
			Social.ShowLeaderboardUI ();
		}
	}
	
	public void ShowLeaderboardUI (string trackName)
	{
		if (Authenticated) {
		} else {
			Authenticate ();
		}
	}
	
	public void ShowAchievementsUI ()
	{
		if (Authenticated) {
			Social.ShowAchievementsUI ();
		} else {
			Authenticate ();
		}
	}
	
	public void PostToLeaderboardHighJump (String leaderboardID, float jumpHeight)
	{
		// The height is multiplied by 100 and truncated; for example, 2.345 becomes 234.
		long scoreLong = (long) (jumpHeight * 100);
		if (Authenticated) {
			Social.ReportScore (scoreLong, leaderboardID, success => {
			
			});
		} else {
			Debug.LogWarning("Not reporting scoreLong, auth = " + Authenticated + " scoreLong"
			                 + scoreLong + " <= " + mHighestPostedScore);
		}
	}
	
	public void PostToLeaderboard (String leaderboardID, int scoreTime)
	{
		if (Authenticated) {
			Social.ReportScore (scoreTime, leaderboardID, success => {
			
			});
		} else {
			Debug.LogWarning("Not reporting score, auth = " + Authenticated + " scoreTime"
			                 + scoreTime + " <= " + mHighestPostedScore);
		}
	}
	
	public void PostToLeaderboard (String chapterString, float totalTime)
	{
		// Seconds become whole milliseconds, truncated; for example, 12.3456 gives 12345.
		int scoreTime = (int)(totalTime * 1000);
		string leaderboardID = string.Empty;
		// Chapter names map to leaderboard IDs. Any name that matches none of these, Chapter5
		// included, leaves the ID as string.Empty.
		if (chapterString.Equals ("Training")) {
			leaderboardID = GameIds.Leaderboards.LB_Training;
		} else if (chapterString.Equals ("Chapter1")) {
			leaderboardID = GameIds.Leaderboards.LB_Chapter1;
		} else if (chapterString.Equals ("Chapter2")) {
			leaderboardID = GameIds.Leaderboards.LB_Chapter2;
		} else if (chapterString.Equals ("Chapter3")) {
			leaderboardID = GameIds.Leaderboards.LB_Chapter3;
		} else if (chapterString.Equals ("Chapter4")) {
			leaderboardID = GameIds.Leaderboards.LB_Chapter4;
		} else if (chapterString.Equals ("Chapter5")) {
		}
		
		if (Authenticated) {
			Social.ReportScore (scoreTime, leaderboardID, success => {
			});
		} else {
			Debug.LogWarning("Not reporting score, auth = " + Authenticated + " scoreTime"
			                 + scoreTime + " <= " + mHighestPostedScore);
		}
	}
	
	public TimeSpan TotalPlayingTime {
		get {
			// Stored playtime plus the wall-clock time since mLoadedTime.
			TimeSpan ts = DateTime.Now.Subtract (mLoadedTime);
			return mPlayingTime.Add (ts);
		}
	}
}
