using DG.Tweening;
using Welnora.Core.Utils;
using Welnora.Rush.Skin;
using UnityEngine;

namespace Welnora.UI
{
	/// <summary>
	/// Locked is 0, so an unassigned state reads as locked, and NotActive works the same way below.
	/// </summary>
	public enum SkinPairUIState
	{
		Locked,
		Unlocked,
		Selected
	}

	/// <summary>
	/// Skin state for items in catalog
	/// </summary>
	public enum SkinItemState
	{
		NotActive,
		Purchased,
		Selected
	};
}
