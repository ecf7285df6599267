using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Orders
{
    public class CollectedObjectsChangeEvent : CustomEvent
    {
        public static void Create()
        {
            // The instance is fetched but never returned and no field is set.
            var e = Get<CollectedObjectsChangeEvent>();
        }
    }
}
