using System;
using Sirenix.OdinInspector;

namespace LanroTra.Systems.Save
{
    /// <summary>
    /// Allowed on classes, properties and fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)]
    public class SavedAsAttribute : Attribute
    {
        #region Private Odin Fields

        /// <summary>
        /// Key has a private setter; the constructor sets it.
        /// </summary>
        [ShowInInspector] public string Key { get; private set; }

        #endregion

        public SavedAsAttribute(string key)
        {
            Key = key;
        }
    }
}
