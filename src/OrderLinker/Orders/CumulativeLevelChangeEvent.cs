using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Orders
{
    public class CumulativeLevelChangeEvent : CustomEvent
    {
        public int CumulativeLevel { get; private set; }
        
        /// <summary>
        /// Fills the event with the new level and sends it.
        /// </summary>
        public static void Create(int cumulativeLevel)
        {
            var e = Get<CumulativeLevelChangeEvent>();
            e.CumulativeLevel = cumulativeLevel;
            SendEvent(e);
        }
    }
}
