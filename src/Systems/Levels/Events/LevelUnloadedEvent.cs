using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Levels.Events
{
    public class LevelUnloadedEvent : CustomEvent
    {
        public static LevelUnloadedEvent Create()
        {
            // Pooled the same way as the loaded event, so the instance may be reused.
            var @event = PoolMan.Spawn<LevelUnloadedEvent>();

            return @event;
        }
    }
}
