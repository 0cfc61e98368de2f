/*
 * Matrix asset type holding its matrix states, keyed by string id.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public class SLTMatrixAssetType : SLTAssetType
    {
        public SLTMatrixAssetType()
        {
            
        }
        public Dictionary<string, SLTMatrixAssetState> States { get; set; }
    }
}
