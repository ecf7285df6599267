namespace LanroTra.OrderLinker.Upgrade
{
    /// <summary>
    /// Gameplay variables from a remote source. The game has none, so every lookup misses.
    /// </summary>
    public static class DataStore
    {
        public static bool TryGetGameplayVariable(string key, out object value)
        {
            value = null;
            return false;
        }
    }
}
