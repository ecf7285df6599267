using System;
using UnityEngine;

namespace LanroTra.Systems.Levels.Data
{
    
    public abstract class BaseLevel : ScriptableObject, ILevel
    {
        [SerializeField] protected string id;
        /// <summary>
        /// Always resolves to the BonusLevelData type in this namespace, whatever the subclass.
        /// </summary>
        public Type LevelControllerType => Type.GetType(GetType().Namespace + $".{nameof(BonusLevelData)}");
        public string ID
        {
            get => id;
            set => id = value;
        }
        public bool IsInitialized => true;
    }
}
