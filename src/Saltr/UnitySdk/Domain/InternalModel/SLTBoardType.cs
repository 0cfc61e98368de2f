/*
 * Serializers honoring EnumMember write Canvas as canvas2D, not Canvas.
 */
using System.Runtime.Serialization;

namespace Saltr.UnitySdk.Domain.InternalModel
{
    public enum SLTBoardType
    {
        Matrix,
        [EnumMember(Value = "canvas2D")]
        Canvas
    }
}
