/*
 * Event object carrying a rewarded-video request. Create fills in the category, source and item
 * strings plus four callbacks. ClearEventCallbacks later drops only the callbacks. Every setter is
 * private, so after creation only ClearEventCallbacks changes any value.
 */
using System;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.Ad;
using UnityEngine;

namespace LanroTra.Systems.Publishing
{
    public class ShowRewardedVideoEvent : CustomEvent
    {
        #region Properties

        public Action OnCompletedCallback { get; private set; }

        public Action OnFailedCallback { get; private set; }

        public Action OnSkipCallback { get; private set; }

        /// <summary>
        /// Optional in Create, so it stays null unless the caller passes one.
        /// </summary>
        public Action OnEditorCallback { get; private set; }

        public string Category { get; private set; }

        public string Source { get; private set; }

        public string Item { get; private set; }

        /// <summary>
        /// Create never sets Level, AdSessionId or Number.
        /// </summary>
        public string Level { get; private set; }

        public string AdSessionId { get; private set; }

        /// <summary>
        /// Nullable, so while unset it reads as null rather than zero.
        /// </summary>
        public int? Number { get; private set; }

        #endregion

        #region Creator

        public static ShowRewardedVideoEvent Create(string category, string source, string item,
            Action onCompletedCallback, Action onFailedCallback, Action onSkipCallback, Action onEditorCallback = null)
        {
            // The object initializer can reach the private setters because it runs inside the
            // class itself.
            return new ShowRewardedVideoEvent()
            {
                Category = category,
                Source = source,
                Item = item,
                OnCompletedCallback = onCompletedCallback,
                OnFailedCallback = onFailedCallback,
                OnSkipCallback = onSkipCallback,
                OnEditorCallback = onEditorCallback
            };
        }

        #endregion

        /// <summary>
        /// Sets all four callbacks to null so the event no longer holds those delegates; the
        /// category, source, item and other strings keep their values.
        /// </summary>
        public void ClearEventCallbacks()
        {
            OnCompletedCallback = null;
            OnFailedCallback = null;
            OnSkipCallback = null;
            OnEditorCallback = null;
        }
    }
}
