namespace LanroTra.Utility.Extentions
{
    public class ExtentionHelpers
    {
        /// <summary>
        /// Suffixes in ascending order of size, one for each step of a thousand.
        /// </summary>
        public static readonly string[] CURRENCY_ABBREVATIONS = {"K", "M", "B", "T", "Q"};
    }
}
