using System;

namespace Saltr.UnitySdk.ApiCall
{
    /// <summary>
    /// Type of API call
    /// </summary>
    public enum ApiCallMethod { Get, Post }
}
