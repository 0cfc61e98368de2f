/*
 * Tags a pooled object with its pool name and gives it empty spawn hooks.
 */
namespace Welnora.Pool
{
  using UnityEngine;

  public class Poolable : MonoBehaviour
  {
    public string poolName = PoolNames.Default;

    protected virtual void OnSpawned() { }

    protected virtual void OnDespawned() { }
  }
}
