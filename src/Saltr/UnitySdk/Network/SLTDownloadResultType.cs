using UnityEngine;
using System;
using Saltr.UnitySdk.ApiCall;

namespace Saltr.UnitySdk.Network
{
    /// <summary>
    /// Type of download result
    /// </summary>
    public enum SLTDownloadResultType { Text, Bytes, Texture, AudioClip, AssetBundle }
}
