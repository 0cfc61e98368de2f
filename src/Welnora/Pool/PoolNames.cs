/*
 * Names the six spawn pools that Poolable components and PoolUtils look up by string.
 */
namespace Welnora.Pool
{
	public class PoolNames
	{
		public const string Default = "Default";
		public const string Tile = "Tile";
		public const string Obstacle = "Obstacle";
		public const string Pipe = "Pipe";
		public const string Gem = "Gem";
		public const string Slider = "Slider";
	}
}
