using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Orders
{
    public class OrderCompleteEvent : CustomEvent
    {
        public OrderUI orderUI;
        public Order order;
        
        /// <summary>
        /// Carries the completed card and its order, and sends the event.
        /// </summary>
        public static void Create(OrderUI orderUI)
        {
            OrderCompleteEvent e = Get<OrderCompleteEvent>();
            e.orderUI = orderUI;
            e.order = orderUI.Order;
            SendEvent(e);
        }
    }
}
