/*
 * Three distribution kinds, implicitly numbered 0, 1 and 2 in order.
 */
using System;

namespace Saltr.UnitySdk.Domain.InternalModel.Matrix
{
    public enum ChunkAssetDistributionType
    {
        Count,
        Ratio,
        Random
    }
}
