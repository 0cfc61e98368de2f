/*
 * Canvas asset state that adds pivot and size to the inherited token.
 */
namespace Saltr.UnitySdk.Domain.InternalModel.Canvas
{
    public class SLTCanvasAssetState : SLTAssetState
    {
        public SLTCanvasAssetState()
        {
            
        }
        public float PivotX { get; set; }
        public float PivotY { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
