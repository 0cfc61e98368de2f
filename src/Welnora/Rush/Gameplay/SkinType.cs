using DG.Tweening;
using Welnora.Core.Utils;
using UnityEngine;

namespace Welnora.Rush.Gameplay
{
	/// <summary>
	/// Тип скина
	/// </summary>
	public enum SkinType
	{
		/// <summary>
		/// Левый скин
		/// </summary>
		Left,

		/// <summary>
		/// Правый скин
		/// </summary>
		Right
	};
}
