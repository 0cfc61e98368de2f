// Stand-in for the engine's player loop: scene roots, the life cycle of behaviours (Awake,
// OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy), messages sent by
// name, deferred destruction and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> _roots = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static int AssetScope;
        internal static int Suppress;
        internal static bool InEndOfFrame;
        internal static float FixedAccumulator;
        internal static string PendingScene;
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static void AddRoot(GameObject go) { if (!_roots.Contains(go)) _roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => _roots.Remove(go);
        internal static List<GameObject> Roots() => _roots.Where(r => !r._destroyed).ToList();

        internal static IEnumerable<GameObject> AllGameObjects(bool activeOnly)
        {
            var result = new List<GameObject>();
            foreach (var r in Roots()) Walk(r.transform, result, activeOnly);
            return result;
        }
        static void Walk(Transform t, List<GameObject> list, bool activeOnly)
        {
            if (activeOnly && !t.gameObject.activeSelf) return;
            list.Add(t.gameObject);
            foreach (var c in t._children.ToList()) Walk(c, list, activeOnly);
        }

        internal static List<MonoBehaviour> ActiveBehaviours() =>
            AllGameObjects(true).SelectMany(g => g._components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled && !b._destroyed).ToList();

        static bool Live(GameObject go) => !go._isAsset && Suppress == 0;

        internal static void OnComponentAdded(Component c)
        {
            if (!Live(c.gameObject) || !c.gameObject.activeInHierarchy) return;
            if (c is MonoBehaviour mb) { Awake(mb); if (mb.enabled) Enable(mb); }
            else if (c is Behaviour b && b.enabled) Messages.Invoke(b, "OnEnable", null);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !Live(b.gameObject) || !b.gameObject.activeInHierarchy) return;
            if (b is MonoBehaviour mb) { if (!mb._awoken) return; if (mb.enabled) Enable(mb); else Disable(mb); }
            else if (b.enabled) Messages.Invoke(b, "OnEnable", null);
        }

        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            if (!Live(go)) return;
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) AwakenTree(go);
            else DisableTree(go.transform);
        }

        /// <summary>Awake (once) and OnEnable for every behaviour of an object that just became active.</summary>
        internal static void AwakenTree(GameObject go)
        {
            if (!go.activeInHierarchy || go._isAsset) return;
            foreach (var c in go._components.ToList())
            {
                if (c._destroyed || !go.activeInHierarchy) continue;
                if (c is MonoBehaviour mb) { if (!mb._awoken) Awake(mb); if (mb.enabled && go.activeInHierarchy) Enable(mb); }
                else if (c is Behaviour b && b.enabled) Messages.Invoke(b, "OnEnable", null);
            }
            foreach (var child in go.transform._children.ToList())
                if (child.gameObject.activeSelf) AwakenTree(child.gameObject);
        }

        static void DisableTree(Transform t)
        {
            if (!t.gameObject.activeSelf && t.gameObject.activeInHierarchy) return;
            foreach (var mb in t.gameObject._components.OfType<MonoBehaviour>().ToList())
            {
                Disable(mb);
                Coroutines.StopAll(mb);
            }
            foreach (var child in t._children.ToList())
                if (child.gameObject.activeSelf) DisableTree(child);
        }

        static void Awake(MonoBehaviour mb)
        {
            mb._awoken = true;
            Messages.Invoke(mb, "Awake", null);
        }

        static void Enable(MonoBehaviour mb)
        {
            if (mb._enableCalled) return;
            mb._enableCalled = true;
            Messages.Invoke(mb, "OnEnable", null);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb._enableCalled) return;
            mb._enableCalled = false;
            Messages.Invoke(mb, "OnDisable", null);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed) return;
            // Unity refuses to destroy a Transform and logs an error, but here passing a Transform
            // destroys its whole object.
            if (obj is GameObject go) { DestroyTree(go.transform); go.transform.SetParentQuiet(null); RemoveRoot(go); }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { if (c.gameObject.activeInHierarchy) Disable(mb); Coroutines.StopAll(mb); if (mb._awoken) Messages.Invoke(mb, "OnDestroy", null); }
                c.gameObject?._components.Remove(c);
                c._destroyed = true;
            }
            else obj._destroyed = true;
        }

        static void DestroyTree(Transform t)
        {
            var go = t.gameObject;
            foreach (var child in t._children.ToList()) DestroyTree(child);
            foreach (var mb in go._components.OfType<MonoBehaviour>().ToList())
            {
                if (go.activeInHierarchy) Disable(mb);
                Coroutines.StopAll(mb);
                if (mb._awoken) Messages.Invoke(mb, "OnDestroy", null);
            }
            foreach (var c in go._components) c._destroyed = true;
            go._destroyed = true;
        }

        /// <summary>One frame of the player loop.</summary>
        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            FixedAccumulator += dt;
            // No maximum delta time caps these steps, so one long frame runs every FixedUpdate it
            // owes; Unity limits this with Time.maximumDeltaTime.
            while (FixedAccumulator >= Time.fixedDeltaTime)
            {
                FixedAccumulator -= Time.fixedDeltaTime;
                foreach (var mb in ActiveBehaviours()) if (mb._started && mb.isActiveAndEnabled) Messages.Invoke(mb, "FixedUpdate", null);
            }
            if (PendingScene != null) { var s = PendingScene; PendingScene = null; LoadScene(s); }
            RunStarts();
            foreach (var mb in ActiveBehaviours()) if (mb._started && mb.isActiveAndEnabled) Messages.Invoke(mb, "Update", null);
            Coroutines.Tick(false);
            foreach (var b in AllGameObjects(true).SelectMany(g => g._components.OfType<Behaviour>().ToList()).ToList())
                if (!(b is MonoBehaviour) && b.isActiveAndEnabled) b.EngineUpdate();
            foreach (var mb in ActiveBehaviours()) if (mb._started && mb.isActiveAndEnabled) Messages.Invoke(mb, "LateUpdate", null);
            InEndOfFrame = true;
            Coroutines.Tick(true);
            InEndOfFrame = false;
            foreach (var entry in _destroyQueue.Where(e => e.Value <= Time.time).ToList())
            {
                _destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
            Input.EndFrame();
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = ActiveBehaviours().Where(mb => mb._awoken && !mb._started).ToList();
                if (pending.Count == 0) return;
                foreach (var mb in pending)
                {
                    if (mb._started || !mb.isActiveAndEnabled) continue;
                    mb._started = true;
                    Messages.Invoke(mb, "Start", null);
                }
            }
        }

        internal static void LoadScene(string name)
        {
            // An unregistered name throws here; Unity's SceneManager.LoadScene logs an error and
            // keeps the current scene.
            if (!Scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (var root in Roots().Where(r => !r._keepOnLoad)) DestroyNow(root);
            var before = new HashSet<GameObject>(Roots());
            Suppress++;
            try { build(); }
            finally { Suppress--; }
            Time.OnLevelLoaded();
            foreach (var root in Roots().Where(r => !before.Contains(r))) AwakenTree(root);
        }

        internal static void Clear()
        {
            foreach (var root in Roots()) DestroyNow(root);
            _roots.Clear();
            _destroyQueue.Clear();
            Coroutines.Clear();
            PendingScene = null;
            FixedAccumulator = 0;
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> _cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Finds a method by name on the type or a base type, at any access level.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (_cache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
            _cache[key] = m;
            return m;
        }

        /// <summary>Calls a method by name with no argument or one; returns whether it exists.</summary>
        internal static bool Invoke(Component target, string name, object arg, bool hasArg = false)
        {
            var type = target.GetType();
            var m = hasArg ? FindMethod(type, name, 1) ?? FindMethod(type, name, 0) : FindMethod(type, name, 0) ?? FindMethod(type, name, 1);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            if (args != null && args[0] != null && !ps[0].ParameterType.IsInstanceOfType(args[0])) return false;
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { EngineHost.Report(e.InnerException ?? e); }
            return true;
        }

        internal static void Send(GameObject go, string name, object value, SendMessageOptions options, bool broadcast)
        {
            var targets = broadcast ? go.GetComponentsInChildren<MonoBehaviour>(false) : go.GetComponents<MonoBehaviour>();
            if (!go.activeInHierarchy) targets = new MonoBehaviour[0];
            int received = 0;
            foreach (var mb in targets)
                if (!mb._destroyed && Invoke(mb, name, value, value != null)) received++;
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
