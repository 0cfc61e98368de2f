/*
 * Groups a level's boards by kind.
 */
using System.Collections.Generic;
using Saltr.UnitySdk.Domain.InternalModel.Canvas;
using Saltr.UnitySdk.Domain.InternalModel.Matrix;
using Newtonsoft.Json;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public class SLTInternalBoardsContainer
    {
        public SLTInternalBoardsContainer()
        {
            
        }
        /// <summary>
        /// The JSON keys "Matrix" and "Canvas2D" fill the two dictionaries of typed boards, each
        /// keyed by id.
        /// </summary>
        [JsonProperty("Matrix")]
        public Dictionary<string, SLTInternalMatrixBoard> MatrixBoards { get; set; }
        
        [JsonProperty("Canvas2D")]
        public Dictionary<string, SLTInternalCanvasBoard> CanvasBoards { get; set; }
    }
}
