using System.Collections.Generic;
using LanroTra.Systems;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using UnityEngine;

namespace LanroTra.OrderLinker.Orders
{
    /// <summary>
    /// Sits on the orders panel and deals orders into its cards.
    /// </summary>
    public class OrderCreator : BaseSystem<OrderCreator>
    {
        [SerializeField] private List<OrderUI> orderUIs;

        public List<OrderUI> OrderUIs => orderUIs;

        public void DestroyCurrentOrders()
        {
            orderUIs.ForEach(x => x.SetOrder(null, null));
        }

        /// <summary>
        /// Fills the first orderCount cards that hold no order. With force, a card takes the
        /// current board's forced order at its index when there is one; otherwise it gets a
        /// generated order of one piece per row.
        /// </summary>
        public void CreateOrders(bool force)
        {
            var orderSystem = OrderSystem.Instance;
            // Orders are made for a loaded level only; a reset deals on the reload's LevelLoadedEvent.
            if (!orderSystem.IsReady)
                return;

            var orderDatas = (LevelSystem.Instance.CurrentLevel as LevelData).GridObjectsData.orderDatas;
            var forceOrders = force ? orderSystem.GetBoardObjects()?.forceOrders : null;

            for (var i = 0; i < orderDatas.orderCount && i < orderUIs.Count; i++)
            {
                var orderUI = orderUIs[i];
                if (orderUI.Order != null)
                    continue;

                if (forceOrders != null && i < forceOrders.Count)
                {
                    orderUI.SetOrder(forceOrders[i], orderDatas.GetRandomCharacterIcon(forceOrders[i].isSpecial));
                    continue;
                }

                var isSpecial = orderDatas.GetSpecialStatu(orderSystem.Level);
                var order = new Order { isSpecial = isSpecial, orderItems = new List<OrderItem>() };
                foreach (var objectData in orderSystem.GetRandomObjectDatas(orderUI.RowCount))
                {
                    order.orderItems.Add(new OrderItem
                    {
                        objectData = objectData,
                        targetCount = orderDatas.GetRandomTargetCount(isSpecial, orderSystem.Level)
                    });
                }

                orderUI.SetOrder(order, orderDatas.GetRandomCharacterIcon(isSpecial));
            }
        }
    }
}
