/*
 * Subscribes to StartEvent while enabled and logs each message it receives.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Systems.EventSystem.Example
{
    public class EventTestListener : MonoBehaviour
    {
        private void OnEnable()
        {
            EventManager.RegisterHandler<StartEvent>(OnStartEvent);
        }

        private void OnDisable()
        {
            // The method group builds a new delegate here, but it equals the one from OnEnable by
            // target and method, so removal finds it.
            EventManager.UnregisterHandler<StartEvent>(OnStartEvent);
        }

        private void OnStartEvent(StartEvent startEvent)
        {
            Debug.Log(startEvent.StartEventMessage);
        }
    }
}
