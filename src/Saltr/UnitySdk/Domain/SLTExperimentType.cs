namespace Saltr.UnitySdk.Domain
{
    /// <summary>
    /// Experiment types.
    /// </summary>
    public enum SLTExperimentType { Feature = 0, Level = 1 }
}
