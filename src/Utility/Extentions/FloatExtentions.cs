/*
 * Interpolation and range-remapping helpers for floats.
 */
namespace LanroTra.Utility.Extentions
{
    public static class FloatExtentions
    {
        public static double Lerp(this float value, double start, double end)
        {
            // value is a percent, not 0 to 1: a value of 50 between 10 and 20 gives 10 + 50*10/100
            // = 15.
            return start + value * (end - start) / 100;
        }
        
        public static float Remap(this float value, float from1, float to1, float from2, float to2)
        {
            return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
        }
    }
}
