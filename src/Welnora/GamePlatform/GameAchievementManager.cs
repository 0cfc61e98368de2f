/*
 * Keeps one lazily created instance that owns the platform backend. Init builds the backend and
 * starts sign-in. The sign-in result is stored and passed on through GameUserAuthentication. Score
 * reports go out only after sign-in has succeeded.
 */
namespace Welnora.GamePlatform
{
    using System;

    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class GameAchievementManager
    {
        public event Action<bool> GameUserAuthentication = (bool isAuthenticatedSuccessfuly) => { };

        private static GameAchievementManager instance;
        private GamePlatformManager _gamePlatformManager;
        private bool _isAuthenticated;

        private GameAchievementManager() {}

        public static GameAchievementManager Instance {
            get {
                if (instance == null) {
                    instance = new GameAchievementManager();
                }
                return instance;
            }
        }

        public void Init()
        {
            // The null check means repeated Init calls build the backend and start sign-in only
            // once.
            if (_gamePlatformManager == null) {
                _gamePlatformManager = GamePlatformManagerFactory();
                _gamePlatformManager.Authenticate(GameCenterUserAuthentication);
            }
        }

        /// <summary>
        /// Requires Init to have run first, because before that the backend field is null.
        /// </summary>
        public void ShowLeaderBoard() {
            _gamePlatformManager.ShowBestScoreLeaderboardUI();
        }

        private void GameCenterUserAuthentication(bool isAuthenticated)
        {
            _isAuthenticated = isAuthenticated;
            GameUserAuthentication(isAuthenticated);
        }

        public void AddBestScore(int score, Action<bool> BestScoreCheck)
        {
            // When sign-in has not succeeded, the score is dropped and BestScoreCheck is never
            // invoked.
            if (_isAuthenticated) {
                _gamePlatformManager.ReportBestScore(score, BestScoreCheck);
            }
        }

        private static GamePlatformManager GamePlatformManagerFactory()
        {
            return new GooglePlayGamesPlatformManager();
        }
    }
}
