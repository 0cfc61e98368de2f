/*
 * Chooses which bonus level to offer: the level at the stored schedule index in the sequential
 * pack if there is one, otherwise a random level from the random pack. It also picks a reserve
 * level from the first six local indexes of the random pack. RemoveOutdateLevelsFromPool clears
 * the pool and reads the schedule index. GetRandomLevelsForPool then picks the expected and
 * reserve levels. UpdateNewLevels puts the expected level at the front of the pool if its content
 * loaded, else the reserve; it uses these stored fields rather than the list passed in.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Saltr.UnitySdk.Domain.Model;

public class BonusLevelProvider : LevelProvider
{
    public const string BonusLevelCollectionFeatureToken = "BonusLevels";
    /// <summary>
    /// Reserve levels are drawn only from local indexes 0 to 5 of the random pack.
    /// </summary>
    private const int LevelsCountInRandomPackInIPA = 6;
    private const int SequentialLevelsPackIndex = 0;
    private const int RandomLevelsPackIndex = 1;

    private SLTLevel _expectedLevel;
    private SLTLevel _reserveLevel;
    /// <summary>
    /// Set only by RemoveOutdateLevelsFromPool; before that it is 0, so the sequential lookup uses
    /// local index 0.
    /// </summary>
    private int _scheduledLevelIndex;

    #region abstract implementation

    public override List<SLTLevel> GetRandomLevelsForPool(List<SLTLevel> allLevels)
    {
        _expectedLevel = SelectLevelFromSequentialLevelsPack(allLevels);

        if (_expectedLevel == null)
        {
            _expectedLevel = SelectLevelFromRandomLevelsPack(allLevels);
        }

        ReserveRandomLevelThatExistsInIPA(allLevels);

        return new List<SLTLevel> { _expectedLevel, _reserveLevel };
    }

    private SLTLevel SelectLevelFromSequentialLevelsPack(List<SLTLevel> allLevels)
    {
        return allLevels
            .Where(l => l.PackIndex == SequentialLevelsPackIndex && l.LocalIndex == _scheduledLevelIndex)
            .SingleOrDefault();
    }

    private SLTLevel SelectLevelFromRandomLevelsPack(List<SLTLevel> allLevels)
    {
        var randomLevelsInRandomPackCount = allLevels.Where(l => l.PackIndex == RandomLevelsPackIndex).Count();
        // The integer overload of Range excludes its upper bound: with 4 levels in the random pack
        // the index is 0 to 3, so local indexes there are expected to start at 0 with no gaps.
        var randomLevelIndex = UnityEngine.Random.Range(0, randomLevelsInRandomPackCount);

        return allLevels
            .Where(l => l.PackIndex == RandomLevelsPackIndex && l.LocalIndex == randomLevelIndex)
            .SingleOrDefault();
    }

    private void ReserveRandomLevelThatExistsInIPA(List<SLTLevel> allLevels)
    {
        var randomLevelIndex = UnityEngine.Random.Range(0, LevelsCountInRandomPackInIPA);

        _reserveLevel = allLevels
            .Where(l => l.PackIndex == RandomLevelsPackIndex && l.LocalIndex == randomLevelIndex)
            .Single();
    }

    public override void UpdateNewLevels(List<SLTLevel> levels)
    {
        if (_expectedLevel.Content != null)
        {
            LoadedLevelsPool.Insert(0, _expectedLevel);
        }
        else
        {
            LoadedLevelsPool.Insert(0, _reserveLevel);
        }
    }

    public override void RemoveOutdateLevelsFromPool(List<SLTLevel> allLevels = null)
    {
        LoadedLevelsPool.Clear();
        _scheduledLevelIndex = PlayerPrefsUtils.GetCurrentPipeScheduleIndex();
    }

    #endregion
}
