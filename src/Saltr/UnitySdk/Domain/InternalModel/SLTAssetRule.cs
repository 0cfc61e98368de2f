/*
 * Base asset rule linking an asset id and state id, with tags.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public class SLTAssetRule
    {
        public SLTAssetRule()
        {
        }

        public string AssetId { get; set; }
        public string StateId { get; set; }
        public List<string> Tags { get; set; }
    }
}
