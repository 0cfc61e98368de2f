/// <summary>
/// Holds the app package name and the high-score leaderboard id as constants.
/// </summary>
public static class GPGSConstants 
{
	public const string package_name = "com.example.versusrun";
	public const string leaderboard_highscore = "LEADERBOARD_ID_PLACEHOLDER";
}
