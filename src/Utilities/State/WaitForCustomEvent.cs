using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Utilities.State
{
    /// <summary>
    /// Keeps a coroutine waiting until an event of type T is sent.
    /// </summary>
    public class WaitForCustomEvent<T> : CustomYieldInstruction where T : CustomEvent
    {
        private bool _hasTriggered;

        public WaitForCustomEvent()
        {
            EventManager.RegisterHandler<T>(OnEvent);
        }

        private void OnEvent(T customEvent)
        {
            _hasTriggered = true;
        }

        public override bool keepWaiting => !_hasTriggered;
    }
}
