/*
 * Switches the pool name to Tile once Start has run.
 */
namespace Welnora.Pool
{
	using UnityEngine;

	public class TilePoolable : Poolable
	{
		private void Start()
		{
			poolName = PoolNames.Tile;
		}

		protected override void OnDespawned()
		{
			base.OnDespawned();
		}
	}
}
