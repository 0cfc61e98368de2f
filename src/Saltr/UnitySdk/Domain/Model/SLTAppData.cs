/*
 * Holds app-level data, a list of features and a list of experiments, on top of SLTBaseEntity.
 */
namespace Saltr.UnitySdk.Domain.Model
{
    using System.Collections.Generic;
    using InternalModel;

    public class SLTAppData : SLTBaseEntity
    {
        public SLTAppData()
        {
        }

        public List<SLTInternalFeature> Features { get; set; }
        public List<SLTExperiment> Experiments { get; set; }
    }
}
