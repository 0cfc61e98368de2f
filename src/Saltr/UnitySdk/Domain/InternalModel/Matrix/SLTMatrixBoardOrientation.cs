/*
 * Two orientations; TOP_LEFT is 0, so it is the default value.
 */
namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public enum SLTMatrixBoardOrientation
    {
        TOP_LEFT,
        BOTTOM_LEFT
    }
}
