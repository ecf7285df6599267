/*
 * Data-free signal that stage end was clicked; Create returns a fresh instance for sending.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.LevelEnd.Events
{
    public class StageEndClickedEvent : CustomEvent
    {
        public static StageEndClickedEvent Create()
        {
            return new StageEndClickedEvent()
            {        
            };
        }
    }
}
