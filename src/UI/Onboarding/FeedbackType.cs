/*
 * Enum with a single value, BigFeedback, which is 0 and so the default.
 */
namespace LanroTra.UI.Orders
{
    public enum FeedbackType
    {
        BigFeedback
    }
}
