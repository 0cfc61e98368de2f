/*
 * Matching settings: square matches, minimum match size, and lists of boards included and assets
 * excluded.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public class SLTMatchingRules
    {
        public SLTMatchingRules()
        {
            
        }

        public bool SquareMatch { get; set; }
        public int MatchSize { get; set; }
        public List<string> IncludedBoards { get; set; }
        public List<string> ExcludedAssets { get; set; }
    }
}
