/*
 * Wraps whether the last grid level has been reached in an experience event. Create fills and
 * returns it without sending, so sending is up to the caller.
 */
using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Orders
{
    public class ExperienceIncreasedEvent : CustomEvent
    {
        public bool IsLastGridLevelReached { get; private set; }

        public static ExperienceIncreasedEvent Create(bool isLastGridLevelReached)
        {
            var e = Get<ExperienceIncreasedEvent>();
            e.IsLastGridLevelReached = isLastGridLevelReached;
            return e;
        }
    }
}
