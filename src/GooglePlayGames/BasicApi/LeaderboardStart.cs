/*
 * Numbers the two leaderboard start modes, top scores and player centered, from 1.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }
}
