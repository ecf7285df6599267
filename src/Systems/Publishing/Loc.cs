namespace LanroTra.Systems
{
    /// <summary>
    /// There are no string tables, so a key stands for its own text.
    /// </summary>
    public static class Loc
    {
        public static string Get(string key, params object[] args)
        {
            return string.Format(key, args);
        }
    }
}
