/*
 * Holds one constant log tag, fit for the tag argument of tagged logging.
 */
namespace LanroTra.Utils
{
    public static class LogName
    {
        public const string APP = "APP";
    }
}
