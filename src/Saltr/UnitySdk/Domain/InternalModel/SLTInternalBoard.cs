/*
 * Abstract base for deserialized boards, holding the token, named checkpoints and property
 * objects.
 */
using System.Collections.Generic;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public abstract class SLTInternalBoard
    {
        protected SLTInternalBoard()
        {
            
        }
        public string Token { get; set; }
        public Dictionary<string, SLTCheckpoint> Checkpoints { get; set; }
        public Dictionary<string, Dictionary<string, object>> PropertyObjects { get; set; }
    }
}
