using LanroTra.Systems.Levels.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Core.Systems.Container;
using LanroTra.OrderLinker.Grids;
using LanroTra.Systems.Levels;
using Screens.Main;
using UnityEngine;

namespace LanroTra.OrderLinker.Upgrade
{
    /// <summary>
    /// Per-level upgrade record. Objects holds one entry per level object, matched by Id.
    /// </summary>
    [Serializable]
    public class UpgradeSaveData
    {
        public string LevelId;
        public string ThemeName;

        public List<ObjectSaveData> Objects;
        
        public static UpgradeSaveData FromLevelData(LevelData currentLevel)
        {
            var upgradeSaveData = new UpgradeSaveData();
            upgradeSaveData.LevelId = currentLevel.guid;
            upgradeSaveData.ThemeName = SystemsContainer.main.GetSystem<ThemeSystem>().CurrentTheme.Name;
            // Every object starts at upgrade level 0. ThemeName is taken from the theme active at
            // creation.
            upgradeSaveData.Objects = currentLevel.objectsData.Select(item => ObjectSaveData.FromObjectData(item)).ToList();

            return upgradeSaveData;
        }
        
        
        
        /// <summary>
        /// Linear search by Id. Returns null when nothing matches, and the first entry when ids
        /// repeat.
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
        /// Empties Objects but keeps LevelId and ThemeName.
        /// </summary>
        public void Clear()
        {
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
            data.Id = objectData.id;
            data.Name = objectData.name;
            data.UpgradeLevel = 0;

            return data;
        }
    }
}
