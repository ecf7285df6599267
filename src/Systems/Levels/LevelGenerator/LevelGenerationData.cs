/*
 * A serializable bundle of prefabs, counts, heights and offsets for building a level. Unity stores
 * its public fields with the object that owns it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelGenerator
{
    /// <summary>
    /// What a generated level is built from.
    /// </summary>
    [Serializable]
    public class LevelGenerationData
    {
        public GameObject StartRampGenerator;
        public GameObject[] AvailableLevelGenerators;
        public BaseLevelProperties LevelSupportGenerator;
        public GameObject LevelSplitter;
        public Vector2Int AvailableLevelCounts;
        public float BaseY, YOffset, SpecificObstacleRampOffset;
        public BaseLevelProperties[] GroundGenerators;
        public GameObject LevelEnd;
        /// <summary>
        /// Starts as an empty list so adds work before any path is set, though deserialized data
        /// may replace it.
        /// </summary>
        public List<Transform> waypointPath = new List<Transform>();
    }
}
