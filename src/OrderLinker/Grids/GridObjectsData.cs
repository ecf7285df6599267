/*
 * Configuration asset for a set of grid objects. It holds experience thresholds per level, forced
 * board layouts per level and order data, and it turns an experience value into a level and its
 * objects.
 */
using System.Collections.Generic;
using LanroTra.OrderLinker.Orders;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids
{
    [CreateAssetMenu(fileName = "GridObjectsData", menuName = "ScriptableObject/GridObjectsData")]
    public class GridObjectsData : ScriptableObject
    {
        [SerializeField]
        private string name;

        [SerializeField]
        private double levelUpPrice;
        [SerializeField]
        private List<ObjectData> objects;

        public List<ExperienceData> experienceDatas = new List<ExperienceData>();
        public List<BoardObjects> boardObjectsList = new List<BoardObjects>();
        public OrderDatas orderDatas;

        public string Name => name;
        public List<ObjectData> Objects => objects;
        public double LevelUpPrice => levelUpPrice;

        /// <summary>
        /// True only when exp is above every level's LastLevelExperience; with an empty list it is
        /// always true.
        /// </summary>
        public bool IsLastLevelReached(float exp)
        {
            return experienceDatas.TrueForAll(x => x.LastLevelExperience < exp);
        }

        /// <summary>
        /// Picks the first entry in list order whose LastLevelExperience is at least exp + 0.01, so
        /// the list must be in ascending order. With thresholds 100 for level 1 and 250 for level
        /// 2, exp 100 becomes 100.01 and returns level 2.
        /// </summary>
        public int GetLevelByExp(float exp)
        {
            exp += 0.01f;
            return experienceDatas.Find(x => exp <= x.LastLevelExperience).Level;
        }

        public List<ObjectData> GetObjectDatasByLevel(int level)
        {
            return experienceDatas.Find(x => x.Level == level).Objects;
        }

        public bool IsForceBoardObjectsAvailable(int level)
        {
            var boardObjects = boardObjectsList.Find(x => x.Level == level);
            return boardObjects != null;
        }

        /// <summary>
        /// Adds the level's first and last thresholds; for FirstLevelExperience 100 and
        /// LastLevelExperience 250 the result is 350.
        /// </summary>
        public float GetExperience(int level)
        {
            return experienceDatas.Find(x => x.Level == level).LastLevelExperience +
                   experienceDatas.Find(x => x.Level == level).FirstLevelExperience;
        }
    }

}
