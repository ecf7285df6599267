// Stand-in for the Unity player loop: object registry, messages in [DefaultExecutionOrder] order, frames, destroy queue.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<(Object obj, float time)> delayedDestroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly List<Action> tickers = new List<Action>();
        internal static readonly List<Action> lateTickers = new List<Action>();
        private static Action Resetting;
        internal static void ResettingAdd(Action a) => Resetting += a;
        internal static int ActiveSceneHandle = 1;
        internal const int DontDestroyHandle = -1;
        internal static bool quitting;

        internal static void Register(GameObject go)
        {
            go.sceneHandle = ActiveSceneHandle;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> AllGameObjects() => objects.Where(o => !o.destroyed).ToList();

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in AllGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (var c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void MoveToDontDestroy(GameObject root) => root.sceneHandle = DontDestroyHandle;

        internal static int ExecutionOrder(Type t) =>
            t.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount && !x.IsGenericMethodDefinition);
                if (m != null) break;
            }
            // A virtual method found on a base type still dispatches to the override.
            return methodCache[key] = m;
        }

        internal static object Invoke(Object target, string message, params object[] args)
        {
            var m = FindMethod(target.GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                if (EngineHost.ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                return null;
            }
        }

        private static void Awake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            Invoke(c, "Awake");
            if (!c.destroyed && c.IsLive) Invoke(c, "OnEnable");
        }

        /// <summary>Runs Awake and OnEnable on components of a hierarchy that just became active, in execution order.</summary>
        internal static void Activated(GameObject root)
        {
            var comps = root.GetComponentsInChildren<Component>(false).Where(c => !(c is Transform)).ToList();
            foreach (var c in comps.OrderBy(c => ExecutionOrder(c.GetType())).ToList())
            {
                if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
                if (!c.awoken) Awake(c);
                else if (c.IsLive) Invoke(c, "OnEnable");
            }
        }

        internal static void Deactivated(GameObject root)
        {
            foreach (var c in root.GetComponentsInChildren<Component>(true).Where(c => !(c is Transform)).ToList())
            {
                bool enabled = !(c is Behaviour b) || b.enabledValue;
                if (c.awoken && enabled && !c.destroyed) Invoke(c, "OnDisable");
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.activeInHierarchy) Awake(c);
        }

        internal static void QueueDestroy(Object obj) => destroyQueue.Add(obj);

        internal static void AddDelayedDestroy(Object obj, float time) => delayedDestroys.Add((obj, time));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    bool active = go.activeInHierarchy;
                    var comps = go.GetComponentsInChildren<Component>(true).ToList();
                    var gos = comps.OfType<Transform>().Select(t => t.gameObject).ToList();
                    foreach (var c in comps.Where(c => !(c is Transform)))
                        if (active && c.awoken && c.IsLive) Invoke(c, "OnDisable");
                    foreach (var c in comps.Where(c => !(c is Transform)))
                        if (c.awoken) Invoke(c, "OnDestroy");
                    foreach (var c in comps) Finish(c);
                    foreach (var child in gos) child.destroyed = true;
                    go.transform.parentRef?.children.Remove(go.transform);
                    objects.RemoveAll(o => o.destroyed);
                    break;
                case Component comp:
                    if (comp is Transform) return;
                    if (comp.awoken && comp.IsLive) Invoke(comp, "OnDisable");
                    if (comp.awoken) Invoke(comp, "OnDestroy");
                    Finish(comp);
                    comp.gameObject.components.Remove(comp);
                    break;
                default:
                    Invoke(obj, "OnDisable");
                    Invoke(obj, "OnDestroy");
                    obj.destroyed = true;
                    break;
            }
        }

        private static void Finish(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                mb.CancelDestroyToken();
            }
        }

        private static List<Component> LiveComponents() =>
            objects.Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.ToArray())
                .Where(c => c is MonoBehaviour && c.IsLive)
                .OrderBy(c => ExecutionOrder(c.GetType()))
                .ToList();

        internal static void Frame(float dt)
        {
            // Destroys the host asked for between frames belong to the frame that just ended.
            EndOfFrame();
            Time.Advance(dt);
            Input.BeginFrame();
            // This frame loop sends no FixedUpdate messages. Unity's player loop calls FixedUpdate
            // on a fixed timestep before Update.
            foreach (var c in LiveComponents())
            {
                if (c.started || !c.IsLive || c.pendingDestroy || c.gameObject.pendingDestroy) continue;
                c.started = true;
                var r = Invoke(c, "Start");
                if (r is System.Collections.IEnumerator e && c.IsLive) ((MonoBehaviour)c).StartCoroutine(e);
            }
            foreach (var c in LiveComponents()) if (c.started && c.IsLive) Invoke(c, "Update");
            Coroutines.Tick(false);
            foreach (var t in tickers.ToArray()) t();
            foreach (var c in LiveComponents()) if (c.started && c.IsLive) Invoke(c, "LateUpdate");
            foreach (var t in lateTickers.ToArray()) t();
            Coroutines.Tick(true);
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            foreach (var d in delayedDestroys.Where(d => d.time <= Time.time).ToList())
            {
                delayedDestroys.Remove(d);
                Object.Destroy(d.obj);
            }
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var c in objects.Where(o => !o.destroyed).SelectMany(o => o.components.ToArray()).Where(c => c is MonoBehaviour && c.awoken).ToList())
                if (!c.destroyed) Invoke(c, message, args);
        }

        /// <summary>Unloads a scene: its root objects are destroyed with their messages.</summary>
        internal static void DestroyScene(int handle)
        {
            foreach (var go in objects.Where(o => !o.destroyed && o.transform.parentRef == null && o.sceneHandle == handle).ToList())
                DestroyNow(go);
        }

        internal static void Reset()
        {
            quitting = true;
            foreach (var go in objects.Where(o => !o.destroyed && o.transform.parentRef == null).ToList()) DestroyNow(go);
            quitting = false;
            objects.Clear();
            destroyQueue.Clear();
            delayedDestroys.Clear();
            Coroutines.Clear();
            Resetting?.Invoke();
        }
    }
}
