using System.Globalization;

namespace LanroTra.Systems.Localization
{
    public static class LocalizationSystem
    {
        /// <summary>
        /// The device language's two-letter code.
        /// </summary>
        public static string GetCurrentCodeLanguage()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
