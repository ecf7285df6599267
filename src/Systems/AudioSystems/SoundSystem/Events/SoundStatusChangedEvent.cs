/*
 * Event that SoundSystem.ChangeSoundStatus sends after each toggle, carrying the new on/off state
 * set by the factory.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Systems.AudioSystems.SoundSystem.Events
{
    public class SoundStatusChangedEvent : CustomEvent
    {
        public bool SoundStatus { get; private set; }

        public static SoundStatusChangedEvent Create(bool soundState)
        {
            return new SoundStatusChangedEvent
            {
                SoundStatus = soundState
            };
        }
    }
}
