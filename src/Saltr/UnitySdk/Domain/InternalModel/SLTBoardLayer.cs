/*
 * Abstract base for board layers, with a token and index.
 */
namespace Saltr.UnitySdk.Domain.InternalModel
{
    public abstract class SLTBoardLayer
    {
        protected SLTBoardLayer()
        {
            
        }
        public string Token { get; set; }
        public int Index { get; set; }
    }
}
