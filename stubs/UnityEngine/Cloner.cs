// Stand-in for the engine's Instantiate: copies a whole hierarchy with its components, the way the
// engine serializes them (public and [SerializeField] fields of scripts, the state of its own
// components), and re-points references inside the hierarchy to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly EngineAssembly = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
                return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.Suppress++;
            GameObject clone;
            try
            {
                clone = CloneTree(srcGo.transform, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c) CopyFields(c, pair.Value, map);
                clone.name = srcGo.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            }
            finally { Engine.Suppress--; }
            if (Engine.Suppress == 0 && clone.activeInHierarchy) Engine.AwakenTree(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneTree(Transform src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src is RectTransform);
            go._activeSelf = src.gameObject._activeSelf;
            go.tag = src.gameObject.tag;
            map[src.gameObject] = go;
            map[src] = go.transform;
            foreach (var c in src.gameObject._components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc._gameObject = go;
                go._components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src._children)
            {
                var cc = CloneTree(child, map);
                Engine.RemoveRoot(cc);
                cc.transform._parent = go.transform;
                go.transform._children.Add(cc.transform);
            }
            return go;
        }

        static bool Skip(FieldInfo f) =>
            f.IsStatic || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)
            || f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(MonoBehaviour)
            || (f.DeclaringType == typeof(Transform) && (f.Name == "_parent" || f.Name == "_children"));

        static bool Serialized(FieldInfo f) =>
            f.DeclaringType.Assembly == EngineAssembly || (f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), false);

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Skip(f) || !Serialized(f)) continue;
                    bool copied;
                    var v = MapValue(f.GetValue(src), f.DeclaringType.Assembly == EngineAssembly, map, out copied);
                    if (copied) f.SetValue(dst, v);
                }
        }

        static object MapValue(object v, bool engineField, Dictionary<object, object> map, out bool copied)
        {
            copied = true;
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                // A UnityEvent field comes out as a fresh empty event, so persistent listeners set
                // on the original are lost; Unity copies them with the rest of the serialized
                // data.
                case Events.UnityEventBase _: return Activator.CreateInstance(v.GetType());
            }
            var type = v.GetType();
            // Every struct is copied as it is, whether or not it is marked [Serializable]; Unity
            // skips custom structs without that attribute.
            if (type.IsValueType) return v;
            if (type.IsArray)
            {
                var src = (Array)v;
                var arr = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) arr.SetValue(MapValue(src.GetValue(i), engineField, map, out _), i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) list.Add(MapValue(item, engineField, map, out _));
                return list;
            }
            if (type.IsSerializable && !(v is IEnumerable))
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(v, copy, map);
                return copy;
            }
            copied = engineField;
            return v;
        }
    }
}
