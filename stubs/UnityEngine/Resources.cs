// Stand-in for UnityEngine.Resources: reads the JSON assets under the host's asset folder.
// A ScriptableObject is {"$type": ..., fields}; a prefab is {"name", "active", "components": [...], "children": [...]};
// {"$ref": "Path"} names another asset, {"$ref": "#Child/Path:Type"} an object inside the same prefab.
// Art that is not there (sprites, clips, materials, ...) is a blank placeholder named after its path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        private static Dictionary<string, Type> types;

        internal static void ClearCache() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            var asset = LoadAsset(path, type);
            return Fit(asset, type);
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        public static Object[] LoadAll(string path, Type type)
        {
            var result = new List<Object>();
            var dir = Path.Combine(EngineHost.AssetsPath, path);
            var paths = new List<string>();
            if (File.Exists(dir + ".json")) paths.Add(path);
            if (Directory.Exists(dir))
                paths.AddRange(Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => Path.GetRelativePath(EngineHost.AssetsPath, f)[..^5].Replace('\\', '/')));
            foreach (var p in paths)
            {
                var fit = Fit(LoadAsset(p, type), type);
                if (fit != null) result.Add(fit);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Frees nothing in this stub, unlike Unity, which unloads assets that are no longer
        /// referenced; every loaded asset stays in the cache until ClearCache empties it.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        /// <summary>
        /// The body is empty here, so the asset stays cached and the next Load returns the same
        /// object, whereas Unity unloads it and a later Load reads it again.
        /// </summary>
        public static void UnloadAsset(Object asset) { }

        /// <summary>
        /// Both overloads load synchronously during the call, so asset is already set on the
        /// returned request; Unity loads in the background and sets asset only when the operation
        /// completes.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) => new ResourceRequest(Load(path));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));

        /// <summary>Gives the asset as the requested type: a prefab's component when a component type is asked for.</summary>
        private static Object Fit(Object asset, Type type)
        {
            if (asset == null) return null;
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && (typeof(Component).IsAssignableFrom(type) || type.IsInterface)) return go.GetComponent(type);
            return null;
        }

        internal static Type FindType(string name)
        {
            if (types == null || !types.ContainsKey(name))
            {
                types = new Dictionary<string, Type>();
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in all)
                    {
                        if (t.FullName == null) continue;
                        types[t.FullName] = t;
                        if (!types.ContainsKey(t.Name)) types[t.Name] = t;
                    }
                }
            }
            return types.TryGetValue(name, out var found) ? found : throw new InvalidOperationException("Unknown type in asset: " + name);
        }

        private static bool IsArt(Type type) =>
            type != typeof(Object) && typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type)
            && type != typeof(GameObject) && !typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract;

        internal static Object LoadAsset(string path, Type wanted)
        {
            path = path.Replace('\\', '/').TrimEnd('/');
            if (cache.TryGetValue(path, out var hit) && hit != null && (wanted == null || Fit(hit, wanted) != null || !IsArt(wanted))) return hit;
            var file = Path.Combine(EngineHost.AssetsPath, path + ".json");
            if (!File.Exists(file))
            {
                // Where Unity's Load gives null for a path with no asset, a requested art type
                // gets a new blank instance here, and it is cached under the path so later loads
                // return that same object.
                if (wanted == null || !IsArt(wanted)) return null;
                var placeholder = (Object)UnitySerializer.NewInstance(wanted);
                placeholder.name = Path.GetFileName(path);
                return cache[path] = placeholder;
            }
            var json = JObject.Parse(File.ReadAllText(file));
            var fileName = Path.GetFileName(path);
            if (json["components"] != null || json["children"] != null)
            {
                var ctx = new Ctx();
                var go = ctx.Build(json, null, fileName);
                cache[path] = go;
                ctx.Fill();
                return go;
            }
            var type = json["$type"] != null ? FindType((string)json["$type"]) : wanted;
            var asset = (Object)UnitySerializer.NewInstance(type);
            asset.name = (string)json["name"] ?? fileName;
            cache[path] = asset;
            new Ctx().FillObject(asset, json);
            if (asset is ScriptableObject)
            {
                Engine.Invoke(asset, "Awake");
                Engine.Invoke(asset, "OnEnable");
            }
            return asset;
        }

        /// <summary>Reads one prefab or asset; '#' references resolve inside its root.</summary>
        internal sealed class Ctx
        {
            private GameObject root;
            private readonly List<(object target, JObject json)> pending = new List<(object, JObject)>();
            private static readonly HashSet<string> reserved = new HashSet<string> { "$type", "name", "active", "components", "children", "tag", "layer" };

            internal GameObject Build(JObject j, Transform parent, string defaultName)
            {
                var comps = (j["components"] as JArray)?.OfType<JObject>().ToList() ?? new List<JObject>();
                var trType = comps.Select(c => (string)c["$type"]).Where(n => n != null).Select(FindType).FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t));
                var go = new GameObject((string)j["name"] ?? defaultName, true, trType);
                root ??= go;
                go.activeSelfValue = (bool?)j["active"] ?? true;
                if (j["tag"] != null) go.tag = (string)j["tag"];
                if (j["layer"] != null) go.layer = (int)j["layer"];
                if (parent != null) { go.transform.parentRef = parent; parent.children.Add(go.transform); }
                foreach (var c in comps)
                {
                    var type = FindType((string)c["$type"]);
                    var comp = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponentRaw(type);
                    pending.Add((comp, c));
                }
                foreach (var child in (j["children"] as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>())
                    Build(child, go.transform, "GameObject");
                return go;
            }

            internal void Fill()
            {
                foreach (var (target, json) in pending) FillObject(target, json);
            }

            internal void FillObject(object target, JObject json)
            {
                var type = target.GetType();
                foreach (var prop in json.Properties())
                {
                    var field = UnitySerializer.FindField(type, prop.Name);
                    if (reserved.Contains(prop.Name) && (prop.Name != "name" || field == null)) continue;
                    if (field != null)
                    {
                        field.SetValue(target, Read(prop.Value, field.FieldType));
                        continue;
                    }
                    var p = type.GetProperty(prop.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (p != null && p.CanWrite) p.SetValue(target, Read(prop.Value, p.PropertyType));
                    else throw new InvalidOperationException($"Asset field '{prop.Name}' not found on {type.FullName}");
                }
                FillNulls(target, 0);
                if (target is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
            }

            /// <summary>Unity's serializer never leaves a serialized list, array or [Serializable] class field null.</summary>
            private static void FillNulls(object target, int depth)
            {
                if (depth > 7) return;
                foreach (var f in UnitySerializer.SerializedFields(target.GetType()))
                {
                    var t = f.FieldType;
                    if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(t) || t == typeof(string)) continue;
                    object value = null;
                    if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                    else if (t.IsClass && !t.IsAbstract && UnitySerializer.IsSerializableClass(t))
                    {
                        value = UnitySerializer.NewInstance(t);
                        FillNulls(value, depth + 1);
                    }
                    if (value != null) f.SetValue(target, value);
                }
            }

            private Object Resolve(string reference, Type type)
            {
                if (!reference.StartsWith("#")) return Fit(LoadAsset(reference, type), type);
                var body = reference.Substring(1);
                string compName = null;
                var colon = body.IndexOf(':');
                if (colon >= 0) { compName = body.Substring(colon + 1); body = body.Substring(0, colon); }
                var t = body.Length == 0 ? root.transform : root.transform.Find(body.TrimStart('/'));
                if (t == null) throw new InvalidOperationException($"Prefab path '{reference}' not found under {root.name}");
                if (compName != null)
                    return t.gameObject.components.FirstOrDefault(c => c.GetType().Name == compName || c.GetType().FullName == compName)
                           ?? throw new InvalidOperationException($"Component '{reference}' not found");
                if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
                return t.gameObject.GetComponent(type);
            }

            internal object Read(JToken tok, Type type)
            {
                if (tok == null || tok.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
                if (typeof(Object).IsAssignableFrom(type) || (type.IsInterface && tok is JObject ro && ro["$ref"] != null))
                {
                    var found = tok is JObject o && o["$ref"] != null ? Resolve((string)o["$ref"], type) : null;
                    return found is Component fc && type == typeof(GameObject) ? fc.gameObject : found;
                }
                if (type.IsArray)
                {
                    var et = type.GetElementType();
                    var items = ((JArray)tok).Select(x => Read(x, et)).ToList();
                    var arr = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                    return arr;
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var x in (JArray)tok) list.Add(Read(x, type.GetGenericArguments()[0]));
                    return list;
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    var args = type.GetGenericArguments();
                    var dict = (IDictionary)Activator.CreateInstance(type);
                    foreach (var p in ((JObject)tok).Properties()) dict[new JValue(p.Name).ToObject(args[0])] = Read(p.Value, args[1]);
                    return dict;
                }
                if (tok is JArray va && type.Namespace == "UnityEngine" && type.IsValueType)
                {
                    var f = va.Select(x => (float)x).ToArray();
                    if (type == typeof(Vector2)) return new Vector2(f[0], f[1]);
                    if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
                    if (type == typeof(Vector2Int)) return new Vector2Int((int)f[0], (int)f[1]);
                    if (type == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
                    if (type == typeof(Quaternion)) return Quaternion.Euler(f[0], f[1], f[2]);
                }
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || (type.IsValueType && type.Namespace == "UnityEngine") || !(tok is JObject))
                    return tok.ToObject(type);
                var jo = (JObject)tok;
                var actual = jo["$type"] != null ? FindType((string)jo["$type"]) : type;
                if (actual.IsAbstract || actual.IsInterface) return null;
                var instance = UnitySerializer.NewInstance(actual);
                FillObject(instance, jo);
                return instance;
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; }
        internal ResourceRequest(Object asset) { this.asset = asset; }
    }
}
