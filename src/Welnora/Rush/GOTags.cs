using UnityEngine;

namespace Welnora.Rush
{
	public static class GOTags
	{
		/// <summary>
		/// Values must match the tag names defined in the Unity project exactly. Unity tag
		/// comparison is case-sensitive.
		/// </summary>
		public const string Obstacle = "Obstacle"; // Obstacle
		public const string Gem = "Gem"; // Gem
		public const string Tile = "Tile"; // Tile
		public const string Hero = "Hero"; // Hero
		public const string Enemy = "Enemy"; // Enemy
		public const string Wall = "Wall"; // Wall
		public const string AddToPoolCheckLine = "AddToPoolCheckLine"; // Тэг линии для объекта
	}
} // namespace Welnora.Rush
