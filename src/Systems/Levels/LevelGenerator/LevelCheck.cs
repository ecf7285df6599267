/*
 * Maps a world position to the level part placed there. A Vector3 key matches only when all three
 * components are exactly equal.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelGenerator
{
    public class LevelCheck
    {
        public Dictionary<Vector3, BaseLevelProperties> dictionaryData = new Dictionary<Vector3, BaseLevelProperties>();
    }
}
