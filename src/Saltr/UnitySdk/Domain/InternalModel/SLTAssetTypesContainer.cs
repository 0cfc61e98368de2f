/*
 * Groups a level's asset types by board kind.
 */
using System.Collections.Generic;
using Saltr.UnitySdk.Domain.InternalModel.Canvas;
using Saltr.UnitySdk.Domain.InternalModel.Matrix;
using Newtonsoft.Json;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public class SLTAssetTypesContainer
    {
        public SLTAssetTypesContainer()
        {
            
        }
        /// <summary>
        /// The JSON keys "Matrix" and "Canvas2D" fill the matrix and canvas dictionaries; each maps
        /// an id to its typed asset definition.
        /// </summary>
        [JsonProperty("Matrix")]
        public Dictionary<string, SLTMatrixAssetType> MatrixAssetTypes { get; set; }
        
        [JsonProperty("Canvas2D")]
        public Dictionary<string, SLTCanvasAssetType> Canvas2DAssetTypes { get; set; }
    }
}
