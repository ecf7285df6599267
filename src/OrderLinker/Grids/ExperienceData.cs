/*
 * Serializable experience snapshot: current experience, one object, a level, first and last level
 * experience values, and an object list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids
{
    [Serializable]
    public class ExperienceData
    {
        public float experience;
        public ObjectData objectData;
        public int Level;
        public float FirstLevelExperience;
        public float LastLevelExperience;
        public List<ObjectData> Objects;
    }
}
