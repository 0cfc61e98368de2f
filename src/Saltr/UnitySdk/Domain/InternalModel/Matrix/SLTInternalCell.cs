/*
 * One matrix cell at a row and column, with a blocked flag and named property objects.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public class SLTInternalCell
    {
        public SLTInternalCell()
        {
            
        }
        public int Row { get; set; }
        public int Col { get; set; }
        public bool IsBlocked { get; set; }
        public Dictionary<string, Dictionary<string, object>> PropertyObjects { get; set; }
    }
}
