/*
 * Resolved canvas asset with its state, position, scale, rotation and alternative positions.
 */
using System.Collections.Generic;
using Saltr.UnitySdk.Domain.InternalModel.Canvas;

namespace Saltr.UnitySdk.Domain.Model.Canvas
{
    public class SLTCanvasAsset : SLTAsset
    {

        public SLTCanvasAsset()
        {
            
        }
        
        /// <summary>
        /// Unlike the canvas rule, nothing here sets scale to 1, so ScaleX and ScaleY start at 0
        /// unless assigned.
        /// </summary>
        public SLTCanvasAssetState State { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
        public float Rotation { get; set; }
        public List<SLTCanvasAssetPlaceHolder> AltPositions { get; set; }
    }
}
