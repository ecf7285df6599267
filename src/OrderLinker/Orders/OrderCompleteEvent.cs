using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Orders
{
    public class OrderCompleteEvent : CustomEvent
    {
        public OrderUI orderUI;
        public Order order;
        
        /// <summary>
        /// Only orderUI is set; order keeps whatever value the instance already held.
        /// </summary>
        public static void Create(OrderUI orderUI)
        {
            OrderCompleteEvent e = Get<OrderCompleteEvent>();
            e.orderUI = orderUI;
        }
    }
}
