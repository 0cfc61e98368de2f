/*
 * Abstract base for asset states, carrying only a token.
 */
namespace Saltr.UnitySdk.Domain.InternalModel
{
    public abstract class SLTAssetState
    {
        protected SLTAssetState()
        {
        }

        public string Token { get; set; }
    }
}
