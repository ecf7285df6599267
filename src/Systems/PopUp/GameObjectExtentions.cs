using System.Linq;
using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class GameObjectExtentions
    {
        /// <summary>
        /// T on the first descendant with that name, inactive ones included; null when none has
        /// it.
        /// </summary>
        public static T FindComponent<T>(this GameObject gameObject, string name) where T : Component
        {
            var found = gameObject.GetComponentsInChildren<Transform>(true).FirstOrDefault(child => child != gameObject.transform && child.name == name);
            return found != null ? found.GetComponent<T>() : null;
        }
    }
}
