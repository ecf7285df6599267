/*
 * Holds the length and path offset data of one level part. Each collection starts empty rather
 * than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelGenerator
{
    [Serializable]
    public class LevelPropertiesData
    {
        public float LevelLength;
        /// <summary>
        /// Unity's serializer skips value tuples, so this list holds only what code adds at run
        /// time.
        /// </summary>
        public List<(LevelPartType, int)> LevelPartsTrapsList = new List<(LevelPartType, int)>();
        public Vector3[] PossiblePathAddiions = new Vector3[0];
        public Vector3[] PossiblePathAdditionToMakeRange = new Vector3[0];
    }
}
