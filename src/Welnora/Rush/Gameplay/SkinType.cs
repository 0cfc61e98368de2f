using DG.Tweening;
using Pathfinding;
using Welnora.Core.Utils;
using Welnora.Rush.Gameplay.Hero;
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
