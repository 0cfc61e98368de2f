/*
 * Holds a loaded level's matrix and canvas boards, its property dictionaries and its content
 * version.
 */
namespace Saltr.UnitySdk.Domain.Model
{
    using System.Collections.Generic;
    using Saltr.UnitySdk.Domain.Model.Canvas;
    using Saltr.UnitySdk.Domain.Model.Matrix;

    /// <summary>
    /// A level's generated boards, keyed by board token.
    /// </summary>
    public class SLTLevelContent
    {
        public Dictionary<string, SLTMatrixBoard> MatrixBoards { get; set; }
        public Dictionary<string, SLTCanvasBoard> CanvasBoards { get; set; }
        /// <summary>
        /// Outer keys name each property set; each inner dictionary maps property names to values.
        /// </summary>
        public Dictionary<string, Dictionary<string, object>> PropertyObjects { get; set; }
        public string Version { get; set; }
    }
}
