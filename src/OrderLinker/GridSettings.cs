using UnityEngine;

namespace LanroTra.OrderLinker
{
    /// <summary>
    /// The frame around the widest board of the level data (7 columns).
    /// </summary>
    public static class GridSettings
    {
        public const float FramedPanelSize = 4f;
        public const float FramedPanelVerticalMaximumSize = 8f;
        public const int MaxHorizontal = 7;

        public static Vector3 FramedPanelLeftPointPos() => new Vector3(4f, -1f, 0f);
    }
}
