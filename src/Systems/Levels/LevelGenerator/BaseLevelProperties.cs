using UnityEngine;

namespace LanroTra.Systems.Levels.LevelGenerator
{
    /// <summary>
    /// One generated level part and its path data.
    /// </summary>
    public class BaseLevelProperties : MonoBehaviour
    {
        public LevelPropertiesData Data;
        public bool obstacleAvailable;

        public float LevelLength => Data.LevelLength;
    }
}
