/*
 * Matrix chunk asset rule that adds a distribution value and kind.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public class SLTChunkAssetRule : SLTAssetRule
    {
        public SLTChunkAssetRule()
        {
            
        }
        public int DistributionValue { get; set; }
        /// <summary>
        /// The kind is read and written as its enum name; being nullable, it stays null when
        /// absent.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ChunkAssetDistributionType? DistributionType { get; set; }
    }
}
