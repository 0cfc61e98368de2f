/*
 * Matrix board as deserialized: rows, columns, cell size, per-cell data and layers keyed by
 * string, on top of the shared board fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public class SLTInternalMatrixBoard : SLTInternalBoard
    {
        public SLTInternalMatrixBoard()
        {
            
        }
        public Dictionary<string, SLTMatrixBoardLayer> Layers { get; set; }
        public int Rows { get; set; }
        public int Cols { get; set; }
        public List<int> CellSize { get; set; }
        public List<SLTInternalCell> Cells { get; set; }
        
        /// <summary>
        /// Orientation is read from its enum name; being nullable, it stays null when the JSON
        /// omits it.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SLTMatrixBoardOrientation? Orientation { get; set; }
    }
}
