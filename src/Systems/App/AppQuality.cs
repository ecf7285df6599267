/*
 * Three app quality tiers, Low, Medium and High, valued 0 to 2.
 */
namespace LanroTra.Systems.App
{
    public enum AppQuality
    {
        Low,
        Medium,
        High
    }
}
