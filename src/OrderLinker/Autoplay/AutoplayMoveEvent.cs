using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.Autoplay
{
    /// <summary>
    /// Sent after each autoplay pass.
    /// </summary>
    public class AutoplayMoveEvent : CustomEvent
    {
    }
}
