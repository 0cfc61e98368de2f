/*
 * Base for level providers: holds the pool of loaded levels, created empty in the constructor, and
 * declares the selection, update and cleanup steps that subclasses implement.
 */
using System.Collections.Generic;
using Saltr.UnitySdk.Domain.Model;

public abstract class LevelProvider
{
    public List<SLTLevel> LoadedLevelsPool { get; private set; }

    abstract public List<SLTLevel> GetRandomLevelsForPool(List<SLTLevel> allLevels);
    abstract public void UpdateNewLevels(List<SLTLevel> levels);
    abstract public void RemoveOutdateLevelsFromPool(List<SLTLevel> allLevels = null);

    public LevelProvider()
    {
        LoadedLevelsPool = new List<SLTLevel>();
    }
}
