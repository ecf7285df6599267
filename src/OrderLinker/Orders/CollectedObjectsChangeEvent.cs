using LanroTra.OrderLinker.Grids;
using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Orders
{
    public class CollectedObjectsChangeEvent : CustomEvent
    {
        public GridObjectType GridObjectType { get; private set; }
        public int Amount { get; private set; }

        public static void Create(GridObjectType gridObjectType, int amount)
        {
            // Sent at once; listeners read the collected type and the change in its count.
            var e = Get<CollectedObjectsChangeEvent>();
            e.GridObjectType = gridObjectType;
            e.Amount = amount;
            SendEvent(e);
        }
    }
}
