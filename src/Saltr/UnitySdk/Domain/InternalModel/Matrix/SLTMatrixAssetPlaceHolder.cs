/*
 * Alternative matrix position for an asset, stored as row and column.
 */
namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public class SLTMatrixAssetPlaceHolder : SLTAssetPlaceHolder
    {
        public SLTMatrixAssetPlaceHolder()
        {
            
        }
        public float Row { get; set; }
        public float Col { get; set; }
    }
}
