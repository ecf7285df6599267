/*
 * Serializable upgrade state for one level: its id, its stage name, one entry per grid object
 * holding that object's upgrade level, and an encyclopedia of upgraded ids. FromLevelData builds a
 * fresh record from level data, and lookups scan the object list by id.
 */
using LanroTra.Systems.Levels.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Upgrade.Catalogs;
using LanroTra.Systems.Levels;
using UnityEngine;

namespace LanroTra.OrderLinker.Upgrade
{
    [Serializable]
    public class UpgradeSaveData
    {
        public string LevelId;
        public string ThemeName;

        public List<ObjectSaveData> Objects;
        public List<string> Encyclopedia = new();
        
        /// <summary>
        /// Requires a non-null GridObjectsData; the object list is built fresh, with one entry for
        /// each object in it.
        /// </summary>
        public static UpgradeSaveData FromLevelData(LevelData currentLevel)
        {
            var upgradeSaveData = new UpgradeSaveData();
            upgradeSaveData.LevelId = currentLevel.ID;
            upgradeSaveData.ThemeName = currentLevel.StageName;
            // Every object starts at upgrade level 0. ThemeName is the level's stage name.
            upgradeSaveData.Objects = currentLevel.GridObjectsData.Objects.Select(item => ObjectSaveData.FromObjectData(item)).ToList();

            return upgradeSaveData;
        }
        
        
        
        /// <summary>
        /// A linear scan that returns the first match. A later duplicate id is never returned, and
        /// an unknown id gives null.
        /// </summary>
        public ObjectSaveData GetObjectSaveDataWithId(string objectId)
        {
            foreach (var objectSaveData in Objects)
            {
                if (objectSaveData.Id == objectId)
                    return objectSaveData;
            }

            return null;
        }

        /// <summary>
        /// Lists the ids of the upgraded objects that the catalog knows.
        /// </summary>
        public void UpdateEncyclopedia(ObjectDataCatalog objectDataCatalog)
        {
            // Rebuilds the list instead of adding to it, so ids that are back at level 0 or no
            // longer in the catalog drop out.
            Encyclopedia = Objects.Where(x => x.UpgradeLevel > 0 && objectDataCatalog.TryGetObjectWithId(x.Id, out _)).Select(x => x.Id).ToList();
        }

        public void Clear()
        {
            // Only Objects is emptied; LevelId, ThemeName and Encyclopedia keep their values.
            Objects.Clear();
        }
    }

    [Serializable]
    public class ObjectSaveData
    {
        public string Id;
        public string Name;
        public int UpgradeLevel;

        public static ObjectSaveData FromObjectData(ObjectData objectData)
        {
            var data = new ObjectSaveData();
            data.Id = objectData.Id;
            // The saved name is taken from the object's name field.
            data.Name = objectData.name;
            data.UpgradeLevel = 0;

            return data;
        }
    }
}
