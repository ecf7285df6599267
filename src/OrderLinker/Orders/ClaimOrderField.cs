using UnityEngine;

namespace LanroTra.OrderLinker.Orders
{
    /// <summary>
    /// One field of a claim order. There is no art to redraw, so ReRender and CleanupFeedback do
    /// nothing.
    /// </summary>
    public class ClaimOrderField : MonoBehaviour
    {
        public Vector2 CellPosition;
        public OrderLine OrderLine;
        public Look PureOrderUI;

        public ClaimOrderField Cell => this;

        public void Claim()
        {
            OrderLine = OrderLine.Ready;
        }

        public void ReRender()
        {
        }

        public void CleanupFeedback()
        {
        }
    }
}
