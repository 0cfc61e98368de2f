using System.Security;
using DG.Tweening;
using Welnora.Core.Utils;
using UnityEngine;

namespace Welnora.Rush.Managers
{
	/// <summary>
	/// Тип устройства ввода
	/// </summary>
	public enum InputType
	{
		/// <summary>
		/// Левый / тап
		/// </summary>
		Left,

		/// <summary>
		/// Правый / двойной тап
		/// </summary>
		Right
	};
}
