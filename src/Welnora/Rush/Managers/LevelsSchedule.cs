using System.Collections.Generic;
using Welnora.Rush.Utils;

namespace Welnora.Rush.Managers
{
    /// <summary>
    /// Level packs open one after another: each entry of the gameplay schedule is the number of runs
    /// after the previous opening, so with { 50, 50, 100 } pack 1 opens after 50 runs, pack 2 after 100.
    /// </summary>
    public static class LevelsSchedule
    {
        public static List<int> Get()
        {
            var gameplaysCount = PlayerPrefsUtils.GetTotalGameplaysCount();
            var closedPackIndexes = new List<int>();
            var gameplaysToOpen = 0;
            for (int i = 0; i < GameSettings.LevelAvailabilityPackIndexSchedule.Length; i++)
            {
                gameplaysToOpen += GameSettings.LevelAvailabilityGamePlaySchedule[i];
                if (gameplaysCount < gameplaysToOpen)
                {
                    closedPackIndexes.Add(GameSettings.LevelAvailabilityPackIndexSchedule[i]);
                }
            }
            return closedPackIndexes;
        }
    }
}
