using System;
using Saltr.UnitySdk.Network;
using UnityEngine;

namespace Welnora.Core.Network
{
	/// <summary>
	/// The game's downloads go through Saltr's download manager; DownloadResultType matches its
	/// result type member for member, so the one casts to the other.
	/// </summary>
	public class DownloadManager : MonoBehaviour
	{
		public static DownloadManager Instance { get; private set; }

		private void Awake()
		{
			Instance = this;
		}

		public void AddDownload(string url, Action<DownloadResult> callback, float timeout, DownloadResultType type)
		{
			SLTDownloadManager.Instance.AddDownload(url, (result) =>
			{
				callback(new DownloadResult(result.Text, result.Error));
			}, timeout, (SLTDownloadResultType)type);
		}
	}
} // namespace Welnora.Core.Network
