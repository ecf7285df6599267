using System.Collections.Generic;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Utilities.State
{
    public partial class EnumerableEventAwaiter<T> where T : CustomEvent
    {
        #region Yield Instructions

        /// <summary>
        /// Awaits a custom event. Will clean up itself afterward.
        /// </summary>
        public IEnumerator<object> AwaitEvent(CustomEvent customEvent)
        {
            // Suspends the enumerator until an event of type T is raised; the customEvent argument
            // is not used.
            yield return new WaitForCustomEvent<T>();
            
            // Removes the T registrations once the wait ends, so a later awaiter starts clean.
            CustomEvent.Remove<T>();
        }

        #endregion
    }
}
