using UnityEngine;

namespace LanroTra.Systems.Synthesize
{
    /// <summary>
    /// Board cell size and the panel's start offset.
    /// </summary>
    public static class SynthesizeGridUtil
    {
        public const float ElementHeightNew = 1f;
        public static readonly Vector2 PanelStartOffsetNew = new Vector2(0.5f, 0.5f);
    }
}
