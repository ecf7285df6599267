/*
 * Event carrying one message string, built through Create; the private setter keeps the message
 * fixed after creation.
 */
namespace LanroTra.Systems.EventSystem.Example
{
    public class StartEvent:CustomEvent
    {
        public string StartEventMessage { get; private set; }

        public static StartEvent Create(string startEventMessage)
        {
            return new StartEvent(){StartEventMessage = startEventMessage};
        }
    }
}
