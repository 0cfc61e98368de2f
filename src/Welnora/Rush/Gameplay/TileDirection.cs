using UnityEngine;

namespace Welnora.Rush.Gameplay
{
	/// <summary>
	/// Тип перехода
	/// </summary>
	public enum TileDirection
	{
		/// <summary>
		/// Влево
		/// </summary>
		Left = -1,

		/// <summary>
		/// Вправо
		/// </summary>
		Right = 1
	};
}
