using System;
using UnityEngine;
using LanroTra.Systems.Levels.LevelController;

namespace LanroTra.Systems.Levels.Data
{
    
    public abstract class BaseLevel : ScriptableObject, ILevel
    {
        [SerializeField] protected string id;
        /// <summary>
        /// The controller that loads this kind of level: the bonus one for bonus levels, else the
        /// default one.
        /// </summary>
        public Type LevelControllerType => this is BonusLevelData ? typeof(BonusLevelController) : typeof(DefaultLevelController);
        public string ID
        {
            get => id;
            set => id = value;
        }
        public bool IsInitialized => true;
    }
}
