using System;
using System.Collections.Generic;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EventBusTests
    {
        [Fact]
        public void ExampleListenerLogsTheInvokersMessageUntilDisabled()
        {
            TestGame.Start(seconds: 0);
            var listener = new GameObject("Listener").AddComponent<EventTestListener>();
            new GameObject("Invoker").AddComponent<EventTestInvoker>();
            // One frame lets both components start, so the invoker's event reaches the listener.
            EngineHost.Step();
            Assert.Single(EngineHost.Logs, "Hello");

            // A disabled listener no longer handles the event, so the second invoker adds no log.
            listener.gameObject.SetActive(false);
            new GameObject("Invoker2").AddComponent<EventTestInvoker>();
            EngineHost.Step();
            Assert.Single(EngineHost.Logs, "Hello");
        }

        [Fact]
        public void HandlersRunInRegistrationOrderOnceAndNotAfterUnregister()
        {
            var calls = new List<string>();
            Action<StartEvent> a = e => calls.Add("a:" + e.StartEventMessage);
            Action<StartEvent> b = e => calls.Add("b:" + e.StartEventMessage);
            EventManager.RegisterHandler(a);
            EventManager.RegisterHandler(b);
            // Registering the same delegate twice still gives one call per send, as "a:1" appears
            // once.
            EventManager.RegisterHandler(a);
            EventManager.Send(StartEvent.Create("1"));
            EventManager.UnregisterHandler(a);
            EventManager.Send(StartEvent.Create("2"));
            EventManager.UnregisterHandler(b);
            EventManager.Send(StartEvent.Create("3"));
            Assert.Equal(new[] { "a:1", "b:1", "b:2" }, calls);
        }

        [Fact]
        public void AHandlerThatUnregistersItselfLetsTheNextOnesRun()
        {
            var calls = new List<string>();
            Action<StartEvent> once = null;
            // Unregistering during Send must not make the bus skip the next handler, so b still
            // runs for the first event.
            once = e => { calls.Add("once"); EventManager.UnregisterHandler(once); };
            Action<StartEvent> b = e => calls.Add("b");
            EventManager.RegisterHandler(once);
            EventManager.RegisterHandler(b);
            EventManager.Send(StartEvent.Create("1"));
            EventManager.Send(StartEvent.Create("2"));
            EventManager.UnregisterHandler(b);
            Assert.Equal(new[] { "once", "b", "b" }, calls);
        }
    }
}
