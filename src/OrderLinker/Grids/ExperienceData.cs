using System;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids
{
    [Serializable]
    public class ExperienceData
    {
        /// <summary>
        /// A float keeps fractional results; for example, 3 experience times 1.5 gives 4.5.
        /// </summary>
        public float experience;
        public ObjectData objectData;
    }
}
