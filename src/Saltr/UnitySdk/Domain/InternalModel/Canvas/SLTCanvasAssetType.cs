/*
 * Canvas asset type holding its canvas states, keyed by string id.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel.Canvas
{
    public class SLTCanvasAssetType : SLTAssetType
    {
        public SLTCanvasAssetType()
        {
            
        }
        public Dictionary<string, SLTCanvasAssetState> States { get; set; }
    }
}
