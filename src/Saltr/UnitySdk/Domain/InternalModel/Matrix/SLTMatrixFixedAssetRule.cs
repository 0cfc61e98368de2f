/*
 * Asset rule fixed to one matrix row and column, with a name and alternative positions.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public class SLTMatrixFixedAssetRule : SLTAssetRule
    {
        public SLTMatrixFixedAssetRule()
        {
            
        }
        public int Row { get; set; }
        public int Col { get; set; }
        public string Name { get; set; }
        public List<SLTMatrixAssetPlaceHolder> AltPositions { get; set; }
    }
}
