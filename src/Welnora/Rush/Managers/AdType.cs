using UnityEngine;

namespace Welnora.Rush.Managers
{
	/// <summary>
	/// Ad type
	/// </summary>
	public enum AdType
	{
		/// <summary>
		/// Incentivized ad type
		/// </summary>
		Incentivized,

		/// <summary>
		/// Interstitial ad type
		/// </summary>
		Interstitial,

		/// <summary>
		/// No ad type
		/// </summary>
		None
	};
}
