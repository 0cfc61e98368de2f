/*
 * Extends the base asset with a placement state and a list of alternative placeholder positions.
 */
namespace Saltr.UnitySdk.Domain.Model.Matrix
{
    using System.Collections.Generic;
    using Saltr.UnitySdk.Domain.InternalModel.Matrix;

    public class SLTMatrixAsset : SLTAsset
    {
        public SLTMatrixAssetState State { get; set; }
        public List<SLTMatrixAssetPlaceHolder> AltPositions { get; set; }
    }
}
