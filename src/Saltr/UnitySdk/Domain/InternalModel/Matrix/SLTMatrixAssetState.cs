/*
 * Matrix asset state with no fields beyond the inherited token.
 */
namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public class SLTMatrixAssetState : SLTAssetState
    {
        public SLTMatrixAssetState()
        {
            
        }
    }
}
