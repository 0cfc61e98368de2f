namespace Saltr.UnitySdk.Domain.Model
{
    /// <summary>
    /// A level of a level collection feature: its place in the collection, the version and address
    /// of its content, and the content once loaded (null before).
    /// </summary>
    public class SLTLevel
    {
        public int GlobalIndex { get; set; }
        public int PackIndex { get; set; }
        public int LocalIndex { get; set; }
        public string Version { get; set; }
        public string Url { get; set; }
        public SLTLevelContent Content { get; set; }
    }
}
