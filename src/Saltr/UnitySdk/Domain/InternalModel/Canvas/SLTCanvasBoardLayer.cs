/*
 * Canvas board layer listing the canvas asset rules placed on it.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel.Canvas
{
    public class SLTCanvasBoardLayer : SLTBoardLayer
    {
        public SLTCanvasBoardLayer()
        {
            
        }
        public List<SLTCanvasAssetRule> AssetRules { get; set; }
    }
}
