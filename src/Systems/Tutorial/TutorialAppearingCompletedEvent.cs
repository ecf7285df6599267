/*
 * Signals that a tutorial finished appearing and carries no data beyond its type.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Tutorial
{
    public class TutorialAppearingCompletedEvent : CustomEvent
    {
        public static TutorialAppearingCompletedEvent Create()
        {
            return Get<TutorialAppearingCompletedEvent>();
        }
    }
}
