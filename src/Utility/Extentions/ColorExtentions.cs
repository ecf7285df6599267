/*
 * Builds a new color that keeps red, green and blue and replaces only alpha.
 */
using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class ColorExtentions
    {
        public static Color SetAlpha(this Color color, float alphaValue)
        {
            return new Color(color.r, color.g, color.b, alphaValue);
        }
    }
}
