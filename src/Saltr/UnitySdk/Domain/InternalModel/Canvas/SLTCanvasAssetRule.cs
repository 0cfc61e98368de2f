/*
 * Canvas placement rule for an asset: position, scale, rotation and alternative positions, on top
 * of the asset id, state id and tags.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel.Canvas
{
    public class SLTCanvasAssetRule : SLTAssetRule
    {
        public SLTCanvasAssetRule()
        {
            // Scale starts at 1, so data that omits scale leaves the asset at its natural size.
            ScaleX = 1;
            ScaleY = 1;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
        public float Rotation { get; set; }
        public List<SLTCanvasAssetPlaceHolder> AltPositions { get; set; }
    }
}
