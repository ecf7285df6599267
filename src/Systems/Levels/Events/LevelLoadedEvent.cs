using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Levels.Events
{
    public class LevelLoadedEvent : CustomEvent
    {
        private ILevel _levelData;
        private object _levelReference;

        public ILevel LevelData { get => _levelData; private set => _levelData = value; }
        public object Reference { get => _levelReference; private set => _levelReference = value; }

        /// <summary>
        /// Taken from the pool, so both fields are always reset; a subscriber should not keep the
        /// event after handling it.
        /// </summary>
        public static LevelLoadedEvent Create(ILevel levelData, object reference) 
        {
            var @event = PoolMan.Spawn<LevelLoadedEvent>();

            @event.LevelData = levelData;
            @event.Reference = reference;

            return @event;
        }
    }
}
