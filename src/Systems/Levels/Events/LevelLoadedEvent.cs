/*
 * Event sent once a level has loaded. It carries the level and an optional reference object.
 * Create gets an instance from CustomEvent's Get and fills both properties. Nothing else writes
 * them, because the setters are private.
 */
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
        /// A new instance with both fields set.
        /// </summary>
        public static LevelLoadedEvent Create(ILevel levelData, object reference) 
        {
            // Get comes from CustomEvent, so how the instance is created is decided there.
            var @event = Get<LevelLoadedEvent>();

            @event.LevelData = levelData;
            @event.Reference = reference;

            return @event;
        }
    }
}
