// Stand-in for Lean Pool (namespace Lean.Pool): LeanPool.Spawn/Despawn pooling real clones per prefab, and IPoolable.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    /// <summary>Components of a pooled clone that hear when it is spawned and despawned.</summary>
    public interface IPoolable
    {
        void OnSpawn();
        void OnDespawn();
    }

    public static class LeanPool
    {
        /// <summary>
        /// This stub keeps its pools as static lists keyed by prefab, whereas Lean Pool keeps a
        /// LeanGameObjectPool component per prefab in the scene, with settings such as a capacity
        /// that this stub lacks.
        /// </summary>
        private static readonly Dictionary<GameObject, List<GameObject>> despawned = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
        private static readonly Dictionary<GameObject, Transform> stashes = new Dictionary<GameObject, Transform>(ReferenceEqualityComparer.Instance);
        /// <summary>Each spawned clone and the prefab it came from.</summary>
        private static readonly Dictionary<GameObject, GameObject> links = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

        static LeanPool() => EngineHost.OnReset(() => { despawned.Clear(); stashes.Clear(); links.Clear(); });

        public static T Spawn<T>(T prefab) where T : Component => Spawn(prefab, null, false);

        public static T Spawn<T>(T prefab, Transform parent, bool worldPositionStays = false) where T : Component
        {
            if (prefab == null) { Debug.LogError("Attempting to spawn a null prefab."); return null; }
            var clone = Spawn(prefab.gameObject, parent, worldPositionStays);
            return clone != null ? clone.GetComponent<T>() : null;
        }

        public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : Component
        {
            if (prefab == null) { Debug.LogError("Attempting to spawn a null prefab."); return null; }
            var clone = Spawn(prefab.gameObject, position, rotation, parent);
            return clone != null ? clone.GetComponent<T>() : null;
        }

        public static GameObject Spawn(GameObject prefab) => Spawn(prefab, null, false);

        public static GameObject Spawn(GameObject prefab, Transform parent, bool worldPositionStays = false)
        {
            if (prefab == null) { Debug.LogError("Attempting to spawn a null prefab."); return null; }
            var t = prefab.transform;
            if (parent != null && worldPositionStays) return Spawn(prefab, t.position, t.rotation, t.localScale, parent, true);
            return Spawn(prefab, t.localPosition, t.localRotation, t.localScale, parent, false);
        }

        /// <summary>The position and rotation are in world space, as in Unity's Instantiate.</summary>
        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            if (prefab == null) { Debug.LogError("Attempting to spawn a null prefab."); return null; }
            if (parent != null)
            {
                position = parent.InverseTransformPoint(position);
                rotation = Quaternion.Inverse(parent.rotation) * rotation;
            }
            return Spawn(prefab, position, rotation, prefab.transform.localScale, parent, false);
        }

        /// <summary>Reuses the last despawned clone of the prefab, or instantiates a new one; OnSpawn follows activation.</summary>
        private static GameObject Spawn(GameObject prefab, Vector3 localPosition, Quaternion localRotation, Vector3 localScale, Transform parent, bool worldPositionStays)
        {
            if (!despawned.TryGetValue(prefab, out var free)) despawned[prefab] = free = new List<GameObject>();
            free.RemoveAll(c => c == null);
            GameObject clone;
            if (free.Count > 0)
            {
                clone = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
                var t = clone.transform;
                t.SetParent(null, false);
                t.localPosition = localPosition;
                t.localRotation = localRotation;
                t.localScale = localScale;
                t.SetParent(parent, worldPositionStays);
                clone.SetActive(true);
            }
            else if (worldPositionStays)
            {
                clone = Object.Instantiate(prefab, parent, true);
            }
            else
            {
                clone = Object.Instantiate(prefab, parent, false);
                clone.transform.localPosition = localPosition;
                clone.transform.localRotation = localRotation;
                clone.transform.localScale = localScale;
            }
            links[clone] = prefab;
            foreach (var poolable in clone.GetComponentsInChildren<IPoolable>()) poolable.OnSpawn();
            return clone;
        }

        public static void Despawn(Component clone)
        {
            if (clone != null) Despawn(clone.gameObject);
            else Debug.LogWarning("You're attempting to despawn a null component");
        }

        /// <summary>A pooled clone is deactivated and stashed for reuse; an object no pool made is destroyed.</summary>
        public static void Despawn(GameObject clone)
        {
            if (clone == null) { Debug.LogWarning("You're attempting to despawn a null gameObject"); return; }
            if (!links.TryGetValue(clone, out var prefab))
            {
                foreach (var free in despawned.Values)
                    if (free.Contains(clone)) { Debug.LogWarning("You're attempting to despawn a clone that is already despawned: " + clone.name); return; }
                Debug.LogWarning("You're attempting to despawn a gameObject that wasn't spawned from a pool, so we'll destroy it instead: " + clone.name);
                Object.Destroy(clone);
                return;
            }
            links.Remove(clone);
            despawned[prefab].Add(clone);
            foreach (var poolable in clone.GetComponentsInChildren<IPoolable>()) poolable.OnDespawn();
            clone.SetActive(false);
            if (!stashes.TryGetValue(prefab, out var stash) || stash == null)
                stashes[prefab] = stash = new GameObject("LeanPool (" + prefab.name + ")").transform;
            clone.transform.SetParent(stash, false);
        }
    }
}
