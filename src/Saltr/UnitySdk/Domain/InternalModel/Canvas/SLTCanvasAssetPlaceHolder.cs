/*
 * Alternative canvas position for an asset, adding X and Y coordinates to the inherited tag list.
 */
namespace Saltr.UnitySdk.Domain.InternalModel.Canvas
{
    public class SLTCanvasAssetPlaceHolder : SLTAssetPlaceHolder
    {
        public SLTCanvasAssetPlaceHolder()
        {
            
        }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
