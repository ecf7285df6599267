/*
 * Lets a coroutine wait for the next event of type T: AwaitPhase registers a listener, yields
 * until it fires, then unregisters, after which RetrieveData returns the captured event.
 */
using System.Collections;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Utilities.State
{
    public partial class EnumerableEventAwaiter<T> where T : CustomEvent
    {
        private T _eventToAwait;
        private bool _hasTriggered;

        public IEnumerator AwaitPhase()
        {
            EventManager.RegisterHandler<T>(DummyListener);
            // WaitUntil rechecks the flag each frame, so the coroutine resumes in the frame after
            // the listener runs.
            yield return new WaitUntil(() => _hasTriggered);
            EventManager.UnregisterHandler<T>(DummyListener);
        }

        public T RetrieveData()
        {
            return _eventToAwait;
        }

        private void DummyListener(T dummyData)
        {
            _eventToAwait = dummyData;
            _hasTriggered = true;
        }
    }
}
