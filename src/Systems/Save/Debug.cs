namespace LanroTra.Utils
{
    /// <summary>
    /// Hands on to UnityEngine.Debug.Log, prefixing "[parent] " when a parent is given.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message, string parent = null)
        {
            UnityEngine.Debug.Log(parent == null ? message : $"[{parent}] {message}");
        }
    }
}
