/*
 * Turns a double into its abbreviated text form by passing it to the shared helper.
 */
namespace LanroTra.Utility.Extentions
{
    public static class DoubleExtentions
    {
        public static string AbbrivateNum(this double num)
        {
            return ExtentionHelpers.GetAbbrivatedBigNum(num);
        }
    }
}
