namespace Saltr.UnitySdk.Network
{
    /// <summary>
    /// What a download handed back: Error is null on success.
    /// </summary>
    public class SLTDownloadResult
    {
        public string Text { get; set; }
        public string Error { get; set; }
    }
}
