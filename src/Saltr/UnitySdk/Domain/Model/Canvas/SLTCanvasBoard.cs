/*
 * Resolved canvas board with width, height and its assets grouped twice: by layer token and by
 * layer index.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.Model.Canvas
{
    public class SLTCanvasBoard : SLTBoard
    {
        public SLTCanvasBoard()
        {
            
        }
        public float Width { get; set; }
        public float Height { get; set; }
        public Dictionary<string, List<SLTCanvasAsset>> AssetsByLayerToken { get; set; }
        public Dictionary<int, List<SLTCanvasAsset>> AssetsByLayerIndex { get; set; }
    }
}
