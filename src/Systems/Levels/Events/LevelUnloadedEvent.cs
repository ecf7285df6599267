/*
 * Event with no payload that signals a level unload; Create gets it through Get.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Levels.Events
{
    public class LevelUnloadedEvent : CustomEvent
    {
        public static LevelUnloadedEvent Create()
        {
            return Get<LevelUnloadedEvent>();
        }
    }
}
