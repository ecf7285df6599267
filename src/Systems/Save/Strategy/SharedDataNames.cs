/*
 * Three names, numbered 0 to 2 by order; reordering renumbers them.
 */
namespace LanroTra.Systems.Save.Strategy
{
    public enum SharedDataNames
    {
        FirstSession,
        Language,
        VideoInfoClaimed,
    }
}
