using Welnora.Rush.Utils;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// For the first runs the enemy stays hidden until the score of its schedule entry: with runs { 2, 2, 1 }
    /// and scores { 50, 30, 15 }, runs 1-2 hide it for 50 steps, runs 3-4 for 30, run 5 for 15, later runs not.
    /// </summary>
    public static class EnemyInvisibilitySchedule
    {
        public static int EnemyHiddenStepsCount { get; private set; }

        public static bool GetIsEnemyInvisible()
        {
            var gameplaysCount = PlayerPrefsUtils.GetTotalGameplaysCount();
            var gameplaysLimit = 0;
            EnemyHiddenStepsCount = 0;
            for (int i = 0; i < GameSettings.EnemyInvisibilitySchedule.Length; i++)
            {
                gameplaysLimit += GameSettings.EnemyInvisibilitySchedule[i];
                if (gameplaysCount < gameplaysLimit)
                {
                    EnemyHiddenStepsCount = GameSettings.EnemyInvisibilityShowAfterScores[i];
                    break;
                }
            }
            return EnemyHiddenStepsCount > 0;
        }
    }
}
