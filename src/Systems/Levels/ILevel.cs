/*
 * A level names its controller type, holds a settable ID and reports whether it is initialized.
 */
using System;

namespace LanroTra.Systems.Levels
{
    public interface ILevel
    {
        public Type LevelControllerType { get; }
        public string ID { get; set; }
        public bool IsInitialized { get; }
    }
}
