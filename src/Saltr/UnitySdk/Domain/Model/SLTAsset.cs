/*
 * Plain data holder for an asset's token, name and list of tags.
 */
namespace Saltr.UnitySdk.Domain.Model
{
    using System.Collections.Generic;

    public class SLTAsset
    {
        public SLTAsset()
        {
        }

        public string Token { get; set; }
        public string Name { get; set; }
        public List<string> Tags { get; set; }
    }

}
