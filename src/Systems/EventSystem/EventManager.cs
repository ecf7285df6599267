/*
 * Routes typed events to subscribers: each CustomEvent type gets its own lazily created handler
 * list inside the nested generic class, and the static EventManager methods only forward to it.
 * Registering adds a callback once, unregistering removes it, and Send calls every callback for
 * that event type synchronously before returning.
 */
using System;
using System.Collections.Generic;

namespace LanroTra.Systems.EventSystem
{
    public class EventManager
    {
        public static void RegisterHandler<EventType>(Action<EventType> handler) where EventType : CustomEvent
        {
            EventHandlers<EventType>.Register(handler);
        }

        public static void UnregisterHandler<EventType>(Action<EventType> handler) where EventType : CustomEvent
        {
            EventHandlers<EventType>.Unregister(handler);
        }

        public static void Send<EventType>(EventType eventData) where EventType : CustomEvent
        {
            EventHandlers<EventType>.Handle(eventData);
        }
        
        /// <summary>
        /// Each closed generic type, such as EventHandlers&lt;StartEvent&gt;, has its own static
        /// _instance, so lists for different event types never mix; handlers are chosen by the
        /// generic argument Send is called with, not by the runtime type of the event object.
        /// </summary>
        public class EventHandlers<EventType> where EventType : CustomEvent
        {
            private List<Action<EventType>> handlers = new List<Action<EventType>>();

            private static EventHandlers<EventType> _instance;
            private static EventHandlers<EventType> instance
            {
                get
                {
                    if (_instance == null)
                    {
                        _instance = new EventHandlers<EventType>();
                    }
                        
                    return _instance;
                }
            }

            public static void Register(Action<EventType> handler)
            {
                // Delegate equality compares target and method, so registering the same instance
                // method twice, even through two separately created delegates, keeps one entry.
                bool doesHandlerExist = instance?.handlers.Contains(handler) ?? false;
                
                if (!doesHandlerExist)
                {
                    instance.handlers.Add(handler);
                }
            }

            public static void Unregister(Action<EventType> handler)
            {
                bool doesHandlerExist = instance?.handlers.Contains(handler) ?? false;
                
                if (doesHandlerExist)
                {
                    // Remove drops the first matching entry, and Register's duplicate check means
                    // there is only one.
                    instance.handlers?.Remove(handler);
                }
            }

            /// <summary>
            /// Calls handlers in registration order. The list is copied first, so registering or
            /// unregistering during dispatch takes effect from the next send.
            /// </summary>
            public static void Handle(EventType eventData)
            {
                if (instance == null) return;
                
                foreach (Action<EventType> handler in instance.handlers.ToArray())
                {
                    handler(eventData);
                }
            }

            /// <summary>
            /// Empties only the list for this EventType; handlers of other event types stay
            /// registered.
            /// </summary>
            public static void Clear()
            {
                instance.handlers.Clear();
            }
        }
    }
}
