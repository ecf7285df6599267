/*
 * Plain fields for candidate level parts, a chosen index, and the procedural level's root and
 * length.
 */
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelGenerator
{
    public class LevelSplitter : MonoBehaviour
    {
        public BaseLevelProperties[] AvailableLevelGenerators;
        public Transform ProceduralLevel;
        public int LevelChoice;
        public float ProceduralLevelLength;
    }
}
