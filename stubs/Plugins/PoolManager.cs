// Stands in for the PathologicalGames pooling plug-in (PoolManager, SpawnPool), the constraint base
// class the vendored TurntableConstraint derives from, and the targeting types the vendored
// delegates name. The scene sets a pool up: a SpawnPool component with its poolName and prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public List<Transform> prefabs = new List<Transform>();

        readonly Dictionary<Transform, Transform> _prefabOf = new Dictionary<Transform, Transform>();
        readonly List<Transform> _despawned = new List<Transform>();

        void Awake()
        {
            PoolManager.Pools[poolName] = this;
        }

        /// <summary>Reuses a despawned instance of the named prefab, or makes one; sends it OnSpawned.</summary>
        public Transform Spawn(string prefabName, Transform parent)
        {
            _despawned.RemoveAll(t => t == null);
            var instance = _despawned.Find(t => _prefabOf[t].name == prefabName);
            var prefab = instance != null ? _prefabOf[instance] : prefabs.Find(p => p.name == prefabName);
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
                return null;
            }
            if (instance == null) _prefabOf[instance = Instantiate(prefab)] = prefab;
            _despawned.Remove(instance);
            instance.SetParent(parent, false);
            instance.localPosition = prefab.localPosition;
            instance.localRotation = prefab.localRotation;
            instance.localScale = prefab.localScale;
            instance.gameObject.SetActive(true);
            instance.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        /// <summary>Sends OnDespawned, deactivates the instance and keeps it under the pool (or the given parent).</summary>
        public void Despawn(Transform instance, Transform parent = null)
        {
            if (!_prefabOf.ContainsKey(instance) || _despawned.Contains(instance))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " is not spawned by this pool");
                return;
            }
            instance.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            instance.SetParent(parent != null ? parent : transform, false);
            _despawned.Add(instance);
        }

        public void DespawnAll()
        {
            foreach (var instance in new List<Transform>(_prefabOf.Keys))
                if (instance != null && !_despawned.Contains(instance)) Despawn(instance);
        }
    }

    /// <summary>Runs OnConstraintUpdate each frame while enabled.</summary>
    public class ConstraintFrameworkBaseClass : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnConstraintUpdate() { }
        void Update() => OnConstraintUpdate();
    }

    public class TargetTracker : MonoBehaviour { }
    public class TargetList : List<Target> { }
    public struct Target { }
}
