namespace Saltr.UnitySdk.Domain.Model
{
    /// <summary>
    /// Base of the server's answers: whether the call succeeded.
    /// </summary>
    public class SLTBaseEntity
    {
        public bool Success { get; set; }
    }
}
