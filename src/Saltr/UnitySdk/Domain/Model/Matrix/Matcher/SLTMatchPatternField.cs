/*
 * None is 0, the default; the others follow as 1 through 6.
 */
using System;
using Saltr.UnitySdk.Utils;

namespace Saltr.UnitySdk.Domain.Model.Matrix.Matcher
{
    public enum SLTMatchPatternField
    {
        None,
        Static,
        Up,
        Right,
        Down,
        Left,
        Random
    }
}
