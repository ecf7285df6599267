namespace LanroTra.Core.Debug
{
    /// <summary>
    /// Tagged log lines: [tag] message.
    /// </summary>
    public static class Console
    {
        public static void ZLog(string tag, string message) => UnityEngine.Debug.Log($"[{tag}] {message}");

        public static void ZLogError(string tag, string message) => UnityEngine.Debug.LogError($"[{tag}] {message}");
    }
}
