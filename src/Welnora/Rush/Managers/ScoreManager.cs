using Assets.Scripts.Soomla;
using UnityEngine;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// The run's score, the best score kept in prefs, and the gem balance held by the store.
    /// </summary>
    public static class ScoreManager
    {
        private const string BestScoreKey = "BestScore";

        public static int Score { get; set; }

        public static int BestScore
        {
            get { return PlayerPrefs.GetInt(BestScoreKey, 0); }
            set { PlayerPrefs.SetInt(BestScoreKey, value); }
        }

        public static int GemsBalance
        {
            get { return SoomlaScript.Instance.GetGemBalance(); }
        }
    }
}
