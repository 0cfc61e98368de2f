namespace Saltr.UnitySdk.Domain
{
    /// <summary>
    /// Feature types.
    /// </summary>
    public enum SLTFeatureType { Generic = 0, LevelCollection = 1 }
}
