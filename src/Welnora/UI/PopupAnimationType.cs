/*
 * None is 0, so an unassigned field selects no animation.
 */
using Welnora.Core.Utils;
using Welnora.Rush;
using UnityEngine;

namespace Welnora.UI
{
	public enum PopupAnimationType
	{
		None,
		Fade,
		Scale,
	}
}
