using UnityEngine;

namespace LanroTra.OrderLinker.Upgrade
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// False for a missing object, else whether it holds a T.
        /// </summary>
        public static bool Is<T>(this GameObject gameObject, out T component)
        {
            component = default;
            return gameObject != null && gameObject.TryGetComponent(out component);
        }
    }
}
