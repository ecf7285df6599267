using UnityEngine;

namespace LanroTra.Systems.Scenes.Helpers
{
    public static class GameObjectHelpers
    {
        public static bool HasComponent<T>(this GameObject go) where T : Component => go.GetComponent<T>() != null;
    }

    /// <summary>
    /// Marks a root object that survives scene loads.
    /// </summary>
    public class DontDestroyOnLoad : MonoBehaviour
    {
        private void Awake()
        {
            Object.DontDestroyOnLoad(gameObject);
        }
    }
}
