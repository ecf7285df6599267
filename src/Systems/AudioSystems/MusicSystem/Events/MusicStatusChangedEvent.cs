/*
 * An event carrying the music on/off flag; Create sets MusicStatus through its private setter, so
 * outside the class it stays read-only.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.AudioSystems.MusicSystem.Events
{
    public class MusicStatusChangedEvent : CustomEvent
    {
        public bool MusicStatus { get; private set; }
        
        public static MusicStatusChangedEvent Create(bool musicStatus)
        {
            return new MusicStatusChangedEvent
            {
                MusicStatus = musicStatus
            };
        }
    }
}
