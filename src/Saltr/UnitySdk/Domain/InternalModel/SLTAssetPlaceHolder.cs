/*
 * Base for alternative asset positions, carrying only a tag list.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public class SLTAssetPlaceHolder
    {
        public SLTAssetPlaceHolder()
        {
            
        }
        public List<string> Tags { get; set; }
    }
}
