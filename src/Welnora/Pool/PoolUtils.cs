/*
 * Returns objects to PathologicalGames spawn pools. Each transform goes to the pool named by its
 * Poolable component. AddToPoolRecursively handles every transform that Util.GetChildList returns
 * for a node before the node itself, so nested poolables go back before their holder does.
 */
namespace Welnora.Pool
{
  using PathologicalGames;

  using Welnora.Core.Utils;
  using Welnora.Pool;

  using UnityEngine;

  public class PoolUtils
  {
    public static void AddToPoolRecursively(Transform targetTransform)
    {
      var targetChildList = Util.GetChildList(targetTransform);
      foreach (var child in targetChildList) {
        AddToPoolRecursively(child);
      }

      AddToPoolIfPoolable(targetTransform);
    }

    private static void AddToPoolIfPoolable(Transform targetTransform) {
      if (targetTransform.GetComponent<Poolable>() != null) {
        AddToPool(targetTransform);
      }
    }

    public static void AddToPool(Transform pooledTransform) {
      var poolName = PoolNames.Default;

      // A transform without a Poolable fails on poolable.poolName here, so callers need
      // AddToPoolIfPoolable's check or an equivalent one.
      var poolable = pooledTransform.GetComponent<Poolable>();
      poolName = poolable.poolName;

      AddToPool(pooledTransform, poolName);
    }

    public static void AddToPool(Transform pooledTransform, string poolName) {
      var pool = PoolManager.Pools[poolName];
      pool.Despawn(pooledTransform, pool.transform);
      // The parent is assigned again after Despawn, so the object ends up under the pool's
      // transform.
      pooledTransform.parent = pool.transform;
    }

    public static void DespawnAllSpawnPools()
    {
      PoolManager.Pools[PoolNames.Default].DespawnAll();
      PoolManager.Pools[PoolNames.Tile].DespawnAll();
      PoolManager.Pools[PoolNames.Gem].DespawnAll();
      PoolManager.Pools[PoolNames.Obstacle].DespawnAll();
      PoolManager.Pools[PoolNames.Slider].DespawnAll();
      PoolManager.Pools[PoolNames.Pipe].DespawnAll();
    }
  }
}
