using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelController
{
    public enum LevelTransitionDirection { Left }

    /// <summary>
    /// Shared settings of the level transition; nothing reads them.
    /// </summary>
    public static class LevelTransitionScreen
    {
        public static LevelTransitionDirection Direction;
        public static List<Material> Materials = new List<Material>();
        public static bool Animate;
    }
}
