/*
 * Abstract base for asset types, carrying only a token.
 */
namespace Saltr.UnitySdk.Domain.InternalModel
{
    public abstract class SLTAssetType
    {
        protected SLTAssetType()
        {
        }

        public string Token { get; set; }
    }
}
