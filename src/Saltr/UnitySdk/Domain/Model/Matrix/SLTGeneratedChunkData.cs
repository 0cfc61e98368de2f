namespace Saltr.UnitySdk.Domain.Model.Matrix
{
    using System.Collections.Generic;
    using Saltr.UnitySdk.Domain.InternalModel.Matrix;

    /// <summary>
    /// A chunk while its layer is generated: its cells ([col, row] pairs), its rules, and the assets
    /// generated for it that are not placed yet.
    /// </summary>
    public class SLTGeneratedChunkData
    {
        public SLTGeneratedChunkData()
        {
            Assets = new List<SLTMatrixAsset>();
        }

        public string Name { get; set; }
        public List<List<int>> Cells { get; set; }
        public List<SLTChunkAssetRule> AssetRules { get; set; }
        public bool MatchingRuleDisabled { get; set; }
        public List<SLTMatrixAsset> Assets { get; set; }
    }
}
