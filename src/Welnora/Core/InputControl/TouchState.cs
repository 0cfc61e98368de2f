using System;
using UnityEngine;

namespace Welnora.Core.InputControl
{
	/// <summary>
	/// Touch state
	/// </summary>
	public enum TouchState
	{
		/// <summary>
		/// No touch detected
		/// </summary>
		None,

		/// <summary>
		/// Single touch detected
		/// </summary>
		Single,

		/// <summary>
		/// Double touch detected
		/// </summary>
		Double
	};
} // namespace Welnora.Core.InputControl
