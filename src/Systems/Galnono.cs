/*
 * Static registry mapping a type key to one system object. AddSystem overwrites any earlier entry
 * for the same T, GetSystem casts the stored object back and gives null when none is registered,
 * and WaitForInitialize polls each frame until T appears.
 */
namespace LanroTra.Systems {
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using Utilities;

    [DisallowMultipleComponent]
    public class Galnono : SingletonMonoBehaviour<Galnono> {
        static private Dictionary<object, object> systems = new Dictionary<object, object>();

        static public void AddSystem<T>(object service) {
            systems[typeof(T)] = service;
        }

        static public T GetSystem<T>() where T : BaseSystem<T> {
            return (T)systems.GetValueOrDefault(typeof(T));
        }

        /// <summary>
        /// Finishes once T is registered.
        /// </summary>
        static public IEnumerator WaitForInitialize<T>() where T : BaseSystem<T> {
            while (GetSystem<T>() == null)
                yield return null;
        }

        static public void RemoveService<T>(object service) {
            systems.Remove(typeof(T));
        }
    }
}
