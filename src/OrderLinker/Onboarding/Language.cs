namespace LanroTra.OrderLinker.Onboarding
{
    /// <summary>
    /// The game has no translations, so the key is the text.
    /// </summary>
    public static class Language
    {
        public static string Get(string key) => key;
    }
}
