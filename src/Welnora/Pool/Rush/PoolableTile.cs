/*
 * On despawn, asks this object and its children to reset colour; no receiver of the message is
 * required.
 */
namespace Welnora.Pool.Rush
{
  using UnityEngine;

  using Welnora.Rush.Gameplay;

  public class PoolableTile : Poolable
  {
	private const string TileResetColorMessage = "ResetColorMessage";

    protected override void OnDespawned()
    {
      base.OnDespawned();

	  gameObject.BroadcastMessage(TileResetColorMessage, SendMessageOptions.DontRequireReceiver);
    }
  }
}
