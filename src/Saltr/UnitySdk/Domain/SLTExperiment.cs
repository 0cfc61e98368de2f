namespace Saltr.UnitySdk.Domain
{
    /// <summary>
    /// An experiment the device takes part in, and its partition in it (e.g. "A").
    /// </summary>
    public class SLTExperiment
    {
        public string Token { get; set; }
        public string Partition { get; set; }
    }
}
