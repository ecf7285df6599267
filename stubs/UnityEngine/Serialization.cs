// Stand-in for Unity's serializer: which fields are serialized, and the deep copy that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class UnitySerializer
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Unity's rule: public instance fields, and non-public ones marked [SerializeField]/[SerializeReference].</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                var own = new List<FieldInfo>();
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.Attributes.HasFlag(FieldAttributes.NotSerialized)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true) || IsOdinSerialized(f))
                        own.Add(f);
                }
                list.InsertRange(0, own);
            }
            return fieldCache[type] = list.ToArray();
        }

        private static bool IsOdinSerialized(FieldInfo f) => f.GetCustomAttributes(true).Any(a => a.GetType().Name == "OdinSerializeAttribute");

        /// <summary>Finds a field by its name, or by the name of the auto-property it backs.</summary>
        internal static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        ?? t.GetField("<" + name + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        internal static object NewInstance(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static bool IsSerializableClass(Type t) =>
            (t.IsClass || (t.IsValueType && !t.IsPrimitive && !t.IsEnum)) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);

        /// <summary>Copies the serialized fields of one object onto another, remapping references inside the copied hierarchy.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            if (from is ISerializationCallbackReceiver before) before.OnBeforeSerialize();
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map, 0));
            if (to is ISerializationCallbackReceiver after) after.OnAfterDeserialize();
        }

        internal static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map != null && map.TryGetValue(o, out var m) ? m : o;
                case string _: return value;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || depth > 10) return value;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Copy(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(Copy(item, map, depth + 1));
                return list;
            }
            // Unity's serializer skips Dictionary fields, so a Unity clone does not get the
            // original's entries; here they are copied into a new dictionary.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dict = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)value) dict[Copy(e.Key, map, depth + 1)] = Copy(e.Value, map, depth + 1);
                return dict;
            }
            if (type.IsValueType && type.Namespace == "UnityEngine") return value;
            // A reference to a class without [Serializable] is shared with the copy here, whereas
            // Unity does not serialize such a field and does not carry it over to the clone.
            if (!IsSerializableClass(type) && !type.IsValueType) return value;
            // The copy takes the value's runtime type, while Unity stores a plain [Serializable]
            // field (one without [SerializeReference]) as its declared type, so a derived instance
            // comes back as the base type there.
            var target = NewInstance(type);
            if (value is ISerializationCallbackReceiver b) b.OnBeforeSerialize();
            foreach (var f in SerializedFields(type)) f.SetValue(target, Copy(f.GetValue(value), map, depth + 1));
            if (target is ISerializationCallbackReceiver a) a.OnAfterDeserialize();
            return target;
        }
    }

    /// <summary>Instantiate: clones a GameObject hierarchy or an asset, then wakes what became active.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, (Vector3 pos, Quaternion rot)? pose, bool worldPositionStays = true)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            switch (original)
            {
                case GameObject go:
                    return CloneGameObject(go, parent, pose, worldPositionStays);
                case Component c:
                    CloneGameObject(c.gameObject, parent, pose, worldPositionStays, out var map);
                    return map[c];
                case ScriptableObject so:
                    var copy = (ScriptableObject)UnitySerializer.NewInstance(so.GetType());
                    copy.name = so.name + "(Clone)";
                    UnitySerializer.CopyFields(so, copy, null);
                    Engine.Invoke(copy, "Awake");
                    Engine.Invoke(copy, "OnEnable");
                    return copy;
                default:
                    var asset = (Object)UnitySerializer.NewInstance(original.GetType());
                    UnitySerializer.CopyFields(original, asset, null);
                    asset.name = original.name + "(Clone)";
                    return asset;
            }
        }

        private static GameObject CloneGameObject(GameObject go, Transform parent, (Vector3 pos, Quaternion rot)? pose, bool worldPositionStays) =>
            CloneGameObject(go, parent, pose, worldPositionStays, out _);

        private static GameObject CloneGameObject(GameObject original, Transform parent, (Vector3 pos, Quaternion rot)? pose, bool worldPositionStays, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            var copy = CloneTree(original, map, pairs);
            foreach (var (from, to) in pairs)
            {
                if (from is Transform) continue;
                UnitySerializer.CopyFields(from, to, map);
                if (from is Behaviour fb) ((Behaviour)to).enabledValue = fb.enabledValue;
            }
            copy.name = original.name + "(Clone)";
            foreach (var t in copy.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isAsset = false;
                Engine.Register(t.gameObject);
            }
            var tr = copy.transform;
            if (parent != null)
            {
                tr.parentRef = parent;
                parent.children.Add(tr);
                if (!pose.HasValue && worldPositionStays && !original.isAsset)
                {
                    tr.position = original.transform.position;
                    tr.rotation = original.transform.rotation;
                }
            }
            if (pose.HasValue)
            {
                tr.position = pose.Value.pos;
                tr.rotation = pose.Value.rot;
            }
            if (copy.activeInHierarchy) Engine.Activated(copy);
            return copy;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, true, src.transform.GetType());
            go.activeSelfValue = src.activeSelfValue;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            var t = go.transform;
            t.CopyLocal(src.transform);
            map[src.transform] = t;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = go.AddComponentRaw(c.GetType());
                map[c] = nc;
                pairs.Add((c, nc));
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map, pairs);
                cc.transform.parentRef = t;
                t.children.Add(cc.transform);
            }
            return go;
        }
    }
}
