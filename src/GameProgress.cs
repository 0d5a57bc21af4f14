using UnityEngine;
using System;

/// <summary>
/// Local progress, stored as colon-separated text under one PlayerPrefs key.
/// </summary>
public class GameProgress  {
	private const string PlayerPrefsKey = "simpleshooter-game-progress";
	public const int LevelCount = 12;
	
	private int mPilotExp;
	private TimeSpan mPlayingTime;
	private DateTime mLoadedTime;
	
	private bool mDirty = false;
	
	public GameProgress ()
	{
		// Fresh progress counts its playing time from now.
		mLoadedTime = DateTime.Now;
	}
	
	/// <summary>
	/// Loads from disk. Static method to create new GameProgress object from PlayerPrefs
	/// </summary>
	/// <returns>
	/// The from disk.
	/// </returns>
	public static GameProgress LoadFromDisk ()
	{
		string s = PlayerPrefs.GetString (PlayerPrefsKey, string.Empty);
		// A missing or whitespace-only value gives fresh progress with zero experience and
		// playtime.
		if (s == null || s.Trim ().Length == 0) {
			return new GameProgress ();
		} else {
			return FromString (s);
		}
	}
	
	public static GameProgress FromBytes (byte[] b)
	{
		// Must use the same encoding as ToBytes so the bytes round-trip.
		return FromString (System.Text.Encoding.Default.GetString (b));
	}
	
	public void SaveToDisk ()
	{
		PlayerPrefs.SetString (PlayerPrefsKey, this.ToString ());
		// Writing clears the dirty flag. MergeWith sets it again when experience rises.
		mDirty = false;
	}
	
	public void MergeWith (GameProgress other)
	{
		for (int i = 0; i < LevelCount; ++i) {
		}
		
		// take higher pilot exp
		if (other.mPilotExp > mPilotExp) {
			mPilotExp = other.mPilotExp;
			mDirty = true;
		}
		
		// take higher playing time
		if (other.mPlayingTime > mPlayingTime) {
			mPlayingTime = other.mPlayingTime;
		}
	}
	
	/// <summary>
	/// Gets the total playing time.
	/// </summary>
	/// <value>
	/// The total playing time.
	/// </value>
	public TimeSpan TotalPlayingTime {
		get {
		    TimeSpan ts = DateTime.Now.Subtract(mLoadedTime);
			return mPlayingTime.Add(ts);
		}
	}
	
	public override string ToString ()
	{
		// Format is "GPv3:<exp>:<ms>", for example experience 120 with 90 s gives
		// "GPv3:120:90000".
		string ret = "GPv3:" + mPilotExp;
		for (int i = 0; i < LevelCount; ++i) {
		}
		ret = ret + ":" + TotalPlayingTime.TotalMilliseconds;
		return ret;
	}
	
	public byte[] ToBytes ()
	{
		return System.Text.Encoding.Default.GetBytes (this.ToString ());
	}
	
	public static GameProgress FromString (string s)
	{
		GameProgress ret = new GameProgress ();
		string[] tok = s.Split (':');
		// An unknown prefix returns defaults and logs, rather than throwing.
		if (!tok [0].StartsWith ("GPv")) {
			Debug.LogError ("Failed to parse game progress from: " + s);
			return ret;
		}
		
		// pilot experience
		ret.mPilotExp = System.Convert.ToInt32 (tok [1]);
		
		// level exps
		for (int i = 2; i < tok.Length && i - 2 < LevelCount; ++i) {
		}
		
		// total play time
		if (tok [0].Equals ("GPv3")) {
			// Playtime is the last token, so fields added in between do not shift it. Negative
			// values clamp to zero.
			double tempMilliSec = double.Parse (tok [tok.Length - 1]);
			ret.mPlayingTime = TimeSpan.FromMilliseconds (tempMilliSec > 0 ? tempMilliSec : 0);
		} else {
			ret.mPlayingTime = new TimeSpan ();
		}
		
		// Restarts the session clock, so TotalPlayingTime counts from this parse.
		ret.mLoadedTime = DateTime.Now;
		
		return ret;
	}
}
