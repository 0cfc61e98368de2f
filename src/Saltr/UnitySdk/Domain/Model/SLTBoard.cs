/*
 * Plain data holder for a board: its token, checkpoints by key, nested property dictionaries and
 * the list of layer tokens.
 */
namespace Saltr.UnitySdk.Domain.Model
{
    using System.Collections.Generic;
    using InternalModel;

    public class SLTBoard
    {
        public SLTBoard()
        {
        }

        public string Token { get; set; }
        public Dictionary<string, SLTCheckpoint> Checkpoints { get; set; }
        public Dictionary<string, Dictionary<string, object>> PropertyObjects { get; set; }
        public List<string> LayerTokens { get; set; }
    }
}
