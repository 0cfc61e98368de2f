/*
 * Named group of matrix cells, given as nested integer lists, with the asset rules that fill it
 * and a flag to disable matching.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public class SLTChunk
    {
        public SLTChunk()
        {
            
        }
        public string Name { get; set; }
        public List<List<int>> Cells { get; set; }
        public List<SLTChunkAssetRule> AssetRules { get; set; }
        public bool MatchingRuleDisabled { get; set; }
    }
}
