using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Orders
{
    public class CumulativeLevelChangeEvent : CustomEvent
    {
        public int CumulativeLevel { get; private set; }
        
        /// <summary>
        /// The event is filled in but not returned to the caller.
        /// </summary>
        public static void Create(int cumulativeLevel)
        {
            var e = Get<CumulativeLevelChangeEvent>();
            e.CumulativeLevel = cumulativeLevel;
            SendEvent(e);
        }
    }
}
