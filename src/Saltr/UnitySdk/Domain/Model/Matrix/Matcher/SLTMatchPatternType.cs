/*
 * Three pattern kinds; Asimetric, value 0, is the default value.
 */
namespace Saltr.UnitySdk.Domain.Model.Matrix.Matcher
{
    public enum SLTMatchPatternType
    {
        Asimetric,
        Simetric,
        Permanent
    }
}
