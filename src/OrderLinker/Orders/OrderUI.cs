using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.OrderLinker.Orders
{
    public enum OrderUIStatu
    {
        Active,
        InProgress
    }

    /// <summary>
    /// One order card: a row per order item and the customer's icon.
    /// </summary>
    public class OrderUI : MonoBehaviour
    {
        [SerializeField] private List<OrderListItem> rows;
        [SerializeField] private Image characterIcon;
        [SerializeField] private GameObject activeMark;

        /// <summary>
        /// Null means an empty card.
        /// </summary>
        public Order Order { get; private set; }

        public int RowCount => rows.Count;

        /// <summary>
        /// True when every item of the order is in stock.
        /// </summary>
        public bool IsSatisfied => Order != null && Order.orderItems.All(x =>
            OrderSystem.Instance.GetCollectedObjectCount(x.objectData.GridObjectType) >= x.targetCount);

        /// <summary>
        /// A null order hides the card. Otherwise each item goes to one row, and the spare rows are
        /// hidden.
        /// </summary>
        public void SetOrder(Order order, Sprite icon)
        {
            Order = order;
            if (order == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            for (var i = 0; i < rows.Count; i++)
            {
                rows[i].gameObject.SetActive(i < order.orderItems.Count);
                if (i < order.orderItems.Count)
                    rows[i].Init(order.orderItems[i].objectData, order.orderItems[i].targetCount, this);
            }

            characterIcon.sprite = icon;
            SetUIStatu(OrderUIStatu.InProgress);
        }

        /// <summary>
        /// The mark shows while the whole order is in stock, whatever a single row reports.
        /// </summary>
        public void SetUIStatu(OrderUIStatu statu)
        {
            activeMark.SetActive(IsSatisfied);
        }
    }
}
