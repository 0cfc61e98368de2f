/*
 * Canvas board as deserialized: layers keyed by string, plus width and height, on top of the
 * token, checkpoints and property objects.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel.Canvas
{
    public class SLTInternalCanvasBoard : SLTInternalBoard
    {
        public SLTInternalCanvasBoard()
        {
            
        }
        public Dictionary<string, SLTCanvasBoardLayer> Layers { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        
    }
}
