/*
 * Snapshot id together with the list of raw features delivered with it.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public class SLTZipResponse
	{
        public SLTZipResponse()
        {
        
        }
        public string SnapshotId { get; set; }
        public List<SLTInternalFeature> Features { get; set; }
	}
}
