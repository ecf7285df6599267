namespace LanroTra.Utility.Extentions
{
    public class ExtentionHelpers
    {
        /// <summary>
        /// Suffixes in ascending order of size, one for each step of a thousand.
        /// </summary>
        public static readonly string[] CURRENCY_ABBREVATIONS = {"K", "M", "B", "T", "Q"};

        /// <summary>
        /// Below 1000 the plain number; otherwise divided by 1000 per step, e.g. 1250 gives "1.25K".
        /// </summary>
        public static string GetAbbrivatedBigNum(double num)
        {
            int step = 0;
            while (num >= 1000 && step < CURRENCY_ABBREVATIONS.Length)
            {
                num /= 1000;
                step++;
            }

            return step == 0 ? num.ToString("0.##") : num.ToString("0.##") + CURRENCY_ABBREVATIONS[step - 1];
        }
    }
}
