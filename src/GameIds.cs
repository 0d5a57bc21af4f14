/// <summary>
/// Holds the string identifiers for achievements and leaderboards that GameManager passes to the
/// Social and Google Play Games calls. Achievements are const strings gathered into ListAll.
/// Leaderboards are static readonly strings that GameManager.PostToLeaderboard picks by chapter
/// name.
/// </summary>
public static class GameIds
{
	public class Achievements
	{
		public const string ShadowFist 		= "ACHIEVEMENT_SHADOW_FIST_ID";
		public const string SleepParalysis	= "ACHIEVEMENT_SLEEP_PARALYSIS_ID";
		public const string Merciless		= "ACHIEVEMENT_MERCILESS_ID";
		public const string UndeadDead		= "ACHIEVEMENT_UNDEAD_DEAD_ID";
		public const string RichDud			= "ACHIEVEMENT_RICH_DUD_ID";
		public const string Bomberman		= "ACHIEVEMENT_BOMBERMAN_ID";
		public const string CompleteSoldier	= "ACHIEVEMENT_COMPLETE_SOLDIER_ID";
		public const string Electrocute		= "ACHIEVEMENT_ELECTROCUTE_ID";
		public const string Transparent		= "ACHIEVEMENT_TRANSPARENT_ID";
		public const string Forcefield		= "ACHIEVEMENT_FORCEFIELD_ID";
		public const string IronFist		= "ACHIEVEMENT_IRON_FIST_ID";
		public const string Insomniac		= "ACHIEVEMENT_INSOMNIAC_ID";
		public const string TheGambler		= "ACHIEVEMENT_THE_GAMBLER_ID";

		/// <summary>
		/// ListAll repeats every achievement constant, thirteen in all. A new achievement has to be
		/// added both as a constant and here to appear in the list. Because the array is a
		/// non-readonly static, any caller can replace it or change its entries.
		/// </summary>
		public static string[] ListAll = new string[]
		{
			ShadowFist, 		SleepParalysis,		Merciless,			UndeadDead,			RichDud,
			Bomberman,			CompleteSoldier,	Electrocute,		Transparent,		Forcefield,
			IronFist,			Insomniac,			TheGambler
		};
	}
	
	public class Leaderboards
	{
		/// <summary>
		/// LeaderboardId holds the same value as LB_Training.
		/// </summary>
		public static readonly string LeaderboardId	= "LEADERBOARD_TRAINING_ID";
		public static readonly string LB_Training	= "LEADERBOARD_TRAINING_ID";
		/// <summary>
		/// GameManager.PostToLeaderboard maps the names Training and Chapter1 to Chapter4 onto
		/// these fields.
		/// </summary>
		public static readonly string LB_Chapter1	= "LEADERBOARD_CHAPTER1_ID";
		public static readonly string LB_Chapter2	= "LEADERBOARD_CHAPTER2_ID";
		public static readonly string LB_Chapter3	= "LEADERBOARD_CHAPTER3_ID";
		public static readonly string LB_Chapter4	= "LEADERBOARD_CHAPTER4_ID";
	}
}
