namespace LanroTra.Systems.EventSystem
{
    /// <summary>
    /// Base of every event sent through EventManager.
    /// </summary>
    public class CustomEvent
    {
        public CustomEvent()
        {
        }

        protected static T Get<T>() where T : CustomEvent, new()
        {
            return new T();
        }

        protected static void SendEvent<T>(T e) where T : CustomEvent
        {
            EventManager.Send(e);
        }

        /// <summary>
        /// Removes every handler registered for T.
        /// </summary>
        public static void Remove<T>() where T : CustomEvent
        {
            EventManager.EventHandlers<T>.Clear();
        }
    }
}
