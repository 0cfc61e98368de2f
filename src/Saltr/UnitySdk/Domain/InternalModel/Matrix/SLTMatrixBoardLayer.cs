/*
 * Matrix board layer holding its chunks and fixed-position asset rules.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public class SLTMatrixBoardLayer : SLTBoardLayer
    {
        public SLTMatrixBoardLayer()
        {
            
        }
        public List<SLTChunk> Chunks { get; set; }
        
        /// <summary>
        /// The fixed rules are read from the JSON key "AssetRules", not from the property name.
        /// </summary>
        [JsonProperty("AssetRules")]
        public List<SLTMatrixFixedAssetRule> FixedAssetRules { get; set; }
    }
}
