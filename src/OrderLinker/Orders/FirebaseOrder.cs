using System.Collections.Generic;

namespace LanroTra.OrderLinker.Orders
{
    /// <summary>
    /// An order that logs its own analytics event when completed. Nothing in this game creates one.
    /// </summary>
    public class FirebaseOrder : Order
    {
        public string ProductName;
        public List<Firebase.Analytics.Parameter> FirebaseParameters;
    }
}
