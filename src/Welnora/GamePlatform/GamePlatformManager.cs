/*
 * Gives score and leaderboard calls one surface. The base class does nothing for each call and
 * never invokes a callback, while the Google Play Games subclass forwards each call to
 * PlayGamesPlatform. The best-score variants fill in the fixed leaderboard id and then reuse the
 * general methods.
 */
namespace Welnora.GamePlatform
{
    using GooglePlayGames;

    using System;
    using UnityEngine;

    public class GamePlatformManager
    {
        public GamePlatformManager() {}

        public virtual void Authenticate(Action<bool> callback) {}

        public virtual void ShowBestScoreLeaderboardUI() {}

        public virtual void ShowLeaderboardUI(string leaderBoardId) {}

        public virtual void ReportScore(long score, string leaderBoardId, Action<bool> callback) {}

        public virtual void ReportBestScore(long score, Action<bool> callback) {}
    }

    public class GooglePlayGamesPlatformManager : GamePlatformManager
    {
        private const string BestScoreLeaderboardId = "YOUR_BEST_SCORE_LEADERBOARD_ID";

        private PlayGamesPlatform _playGames;

        public GooglePlayGamesPlatformManager() 
        {
            // Activate runs before Instance is read, so the cached platform is the one registered
            // as Unity's active Social platform.
            PlayGamesPlatform.Activate();
            _playGames = PlayGamesPlatform.Instance;
        }

        public override void Authenticate(Action<bool> callback) {
            _playGames.localUser.Authenticate(callback);
        }

        public override void ShowLeaderboardUI(string leaderBoardId) {
            _playGames.ShowLeaderboardUI(leaderBoardId);
        }

        public override void ShowBestScoreLeaderboardUI() {
            ShowLeaderboardUI(BestScoreLeaderboardId);
        }

        public override void ReportScore(long score, string leaderBoardId, Action<bool> callback) {
            _playGames.ReportScore(score, leaderBoardId, callback);
        }

        /// <summary>
        /// An int score from AddBestScore widens to long here without loss.
        /// </summary>
        public override void ReportBestScore(long score, Action<bool> callback) {
            ReportScore(score, BestScoreLeaderboardId, callback);
        }
    }
}
