using LanroTra.Systems.EventSystem.Event_IDs;

namespace LanroTra.Systems.EventSystem.Event_IDs
{
    public enum EventID { START_LOGO_ANIM, START_ADDRESSABLES_LOAD, START_LOGO_FADE, SWITCHING_WINDOW_STATE }
}

namespace LanroTra.Systems.EventSystem
{
    /// <summary>
    /// Boot broadcast of an id with an optional parameter, sent on the one bus.
    /// </summary>
    public class _EventSystem : CustomEvent
    {
        public EventID Id { get; private set; }
        public string Parameter { get; private set; }

        public static void EventParameterBroadcast(EventID id, string parameter = null)
        {
            _EventSystem e = Get<_EventSystem>();
            e.Id = id;
            e.Parameter = parameter;
            SendEvent(e);
        }
    }
}
