/*
 * Generic pool controller that spawns components through LeanPool and keeps a list of what it
 * spawned, so a whole batch can be despawned at once. Each controller registers itself with
 * GamePlayPoolSystem when enabled and unregisters when disabled; Initialize and DeInitialize are
 * empty hooks for subclasses.
 */
using System.Collections.Generic;
using UnityEngine;
using Lean.Pool;

namespace LanroTra.Systems.InGamePoolSystem
{
    public abstract class BaseInGamePoolController<T> : MonoBehaviour, IDespawnablePoolController where T : Component
    {
        /// <summary>
        /// Tracks live spawns; every Spawn overload adds here and Despawn removes.
        /// </summary>
        protected List<T> spawnedObjects = new List<T>();

        void OnEnable()
        {
            GamePlayPoolSystem.Instance.AddToPool(this);
        }

        void OnDisable()
        {
            GamePlayPoolSystem.Instance.RemoveFromPool(this);
        }

        public virtual void Initialize()
        {
        }

        public virtual void DeInitialize()
        {
        }

        public virtual U Spawn<U>(U prefab, Transform parent, bool worldPositionStays = false) where U : T
        {
            U instance = LeanPool.Spawn(prefab, parent, worldPositionStays);
            spawnedObjects.Add(instance);
            return instance;
        }

        public virtual U Spawn<U>(U prefab) where U : T
        {
            U instance = LeanPool.Spawn(prefab);
            spawnedObjects.Add(instance);
            return instance;
        }

        public virtual U Spawn<U>(U prefab, Vector3 position, Quaternion rotation) where U : T
        {
            U instance = LeanPool.Spawn(prefab, position, rotation);
            spawnedObjects.Add(instance);
            return instance;
        }

        public virtual void Despawn(T instance)
        {
            spawnedObjects.Remove(instance);
            LeanPool.Despawn(instance);
        }

        public virtual void DespawnAll()
        {
            // Iterates a copy because Despawn removes entries from spawnedObjects while the loop
            // runs.
            foreach (T instance in spawnedObjects.ToArray())
            {
                // Null or destroyed entries and inactive objects are dropped from tracking without
                // going through Despawn.
                if (instance != null && instance.gameObject.activeSelf)
                {
                    Despawn(instance);
                }
                else
                {
                    spawnedObjects.Remove(instance);
                }
            }
        }
    }
}
