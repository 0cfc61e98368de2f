namespace Saltr.UnitySdk.Domain
{
    /// <summary>
    /// The device's basic properties sent with identified requests; the game sets none of them.
    /// </summary>
    public class SLTBasicProperties
    {
    }
}
