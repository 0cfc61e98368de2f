/*
 * Named marker on a board at a position, either horizontal or vertical.
 */
namespace Saltr.UnitySdk.Domain.InternalModel
{
    public class SLTCheckpoint
    {
        public SLTCheckpoint()
        {
            
        }
        public string Token{ get; set; }
        public float Position { get; set; }
        public CheckpointOrientation Orientation { get; set; }

        public enum CheckpointOrientation
        {
            /// <summary>
            /// As declared, Horizontal is 0 and Vertical is 1.
            /// </summary>
            Horizontal,
            Vertical
        }
    }
}
