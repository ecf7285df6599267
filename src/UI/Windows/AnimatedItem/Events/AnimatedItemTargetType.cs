namespace LanroTra.UI.Windows.AnimatedItem.Events
{
    /// <summary>
    /// Values run 0 to 4 by position, so append new targets at the end.
    /// </summary>
    public enum AnimatedItemTargetType
    {
        XPBar,
        CoinBar,
        Upgrade,
        Orders,
        Order,
    }
}
