/*
 * A Unity asset, created from the ScriptableObject/Levels/AllLevels menu, that groups the list of
 * levels with a scene number and the bonus and default level controllers.
 */
using System.Collections.Generic;
using UnityEngine;
using LanroTra.Systems.Levels.LevelController;

namespace LanroTra.Systems.Levels.Data
{
    [CreateAssetMenu(fileName = "AllLevels", menuName = "ScriptableObject/Levels/AllLevels")]
    public class AllLevels : ScriptableObject
    {
        public List<BaseLevel> Levels;
        public int SpecificLevelSceneNumber;
        public BonusLevelController BonusLevelController;
        public DefaultLevelController DefaultLevelController;
    }
}
