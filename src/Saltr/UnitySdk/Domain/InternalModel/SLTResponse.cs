/*
 * Generic wrapper whose "Response" field holds a list of items of type T.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public class SLTResponse <T>
    {
        public SLTResponse()
        {
            
        }
        public List<T> Response { get; set; }
    }
}
