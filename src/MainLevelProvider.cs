/*
 * Keeps a bounded pool of main game levels. GetRandomLevelsForPool picks random levels that are
 * neither pooled nor in excluded packs. When the pool is empty and no pick falls below global
 * index 12, it adds a reserve level from indexes 0 to 11. UpdateNewLevels inserts the loaded picks
 * at the front, falls back to the reserve if the pool is still empty, and trims the oldest entries
 * beyond the limit. RemoveOutdateLevelsFromPool drops pooled levels whose index is missing from
 * the new list or whose version differs.
 */
using System.Collections.Generic;
using System.Linq;
using Welnora.Rush.Managers;
using Welnora.Rush.Utils;
using Saltr.UnitySdk.Domain.Model;
using UnityEngine;

public class MainLevelProvider : LevelProvider
{
    public const string LevelCollectionFeatureToken = "GameLevels";
    private const int LevelsCountInIPA = 12;

    private RushSaltr _rushSaltr;
    private SLTLevel _reserveLevel;

    private static int GetLoadedLevelsPoolCountLimit()
    {
        // Both limits currently resolve to the slow-device settings because IsSlowDevice returns
        // true.
        return IsSlowDevice() ? GameSettings.SlowDevicePoolSize : GameSettings.FastDevicePoolSize;
    }

    private static int GetPerReloadLevelsCountLimit()
    {
        return IsSlowDevice() ? GameSettings.SlowDeviceLevelsPerLoad : GameSettings.FastDeviceLevelsPerLoad;
    }

    public static bool IsSDDevice()
    {
        return true;
    }

    public static bool IsSlowDevice()
    {
        return true;
    }

    public static bool IsSmallScreenDevice()
    {
        return false;
    }

    #region LevelProvider implementation

    public override List<SLTLevel> GetRandomLevelsForPool(List<SLTLevel> allLevels)
    {
        var levelPacksIndexesToExclude = LevelsSchedule.Get();

        var levelsToLoad = allLevels
            .Where(l =>
                !LoadedLevelsPool.Any(llp => llp.GlobalIndex == l.GlobalIndex) &&
                !levelPacksIndexesToExclude.Contains(l.PackIndex)
            )
            .OrderBy(x => System.Guid.NewGuid()) //random level selection using GUID
            .Take(GetPerReloadLevelsCountLimit())
            .ToList();

        if (IsThereNeedForReserveLevel(levelsToLoad))
        {
            PrepareReserveLevel(allLevels);
            levelsToLoad.Add(_reserveLevel);
        }

        return levelsToLoad;
    }

    private void PrepareReserveLevel(List<SLTLevel> allLevels)
    {
        var randomLevelIndex = Random.Range(0, LevelsCountInIPA);
        // Single throws unless exactly one level has that global index, so allLevels must contain
        // each of indexes 0 to 11 once.
        _reserveLevel = allLevels.Where(l => l.GlobalIndex == randomLevelIndex).Single();
    }

    private bool IsThereNeedForReserveLevel(List<SLTLevel> levelsToLoad)
    {
        if (LoadedLevelsPool.Count > 0)
        {
            return false;
        }

        // Example: picks with global indexes 15 and 30 are both at or above 12, so a reserve is
        // added.
        var noLevelWithContentToPlay = !levelsToLoad.Any(l => l.GlobalIndex < LevelsCountInIPA);
        return noLevelWithContentToPlay;
    }

    public override void UpdateNewLevels(List<SLTLevel> levels)
    {
        levels.ForEach(l =>
        {
            // The reserve is skipped here so that it enters the pool only through the empty-pool
            // fallback below.
            if(l.Content != null && (l != _reserveLevel))
            {
                LoadedLevelsPool.Insert(0, l);
            }
        });

        if(LoadedLevelsPool.Count == 0)
        {
            LoadedLevelsPool.Insert(0, _reserveLevel);
        }

        // Inserts go to index 0, so the tail holds the oldest levels; for example, 7 pooled levels
        // with a limit of 5 removes the last 2.
        var levelsToRemove = LoadedLevelsPool.Count - GetLoadedLevelsPoolCountLimit();
        if (levelsToRemove > 0)
        {
            LoadedLevelsPool.RemoveRange(LoadedLevelsPool.Count - levelsToRemove, levelsToRemove);
        }
    }

    public override void RemoveOutdateLevelsFromPool(List<SLTLevel> allLevels = null)
    {
        var outdateLevels = GetPooledLevelsWhichAreMissingInNewAppDataOrVersionsDoesntMatch(allLevels);
        foreach (var outdateLevel in outdateLevels)
        {
            LoadedLevelsPool.Remove(outdateLevel);
        }
    }

    private List<SLTLevel> GetPooledLevelsWhichAreMissingInNewAppDataOrVersionsDoesntMatch(List<SLTLevel> allLevels)
    {
        return LoadedLevelsPool
            .Where(llp => allLevels == null || !allLevels.Any(al =>
                llp.GlobalIndex == al.GlobalIndex &&
                llp.Content.Version == al.Version
            ))
            .ToList();
    }

    #endregion
}
