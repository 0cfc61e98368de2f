/*
 * Numbers the two leaderboard collections, Public and Social, starting from 1.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }
}
