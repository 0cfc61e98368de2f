using System;
using UnityEngine;

namespace Welnora.Core.Network
{
	/// <summary>
	/// Type of download result
	/// </summary>
	public enum DownloadResultType
	{
		/// <summary>
		/// Same members in the same order as SLTDownloadResultType, so the underlying integers
		/// match.
		/// </summary>
		Text,
		Bytes,
		Texture,
		AudioClip,
		AssetBundle
	};
} // namespace Welnora.Core.Network
