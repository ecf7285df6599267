/*
 * Event carrying a vibration on/off value; because the setter is private, Create is the only way
 * to set it.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Vibration
{
    public class VibrationChangeEvent : CustomEvent
    {
        public bool VibrationStatus { get; private set; }

        public static VibrationChangeEvent Create(bool vibrationStatus)
        {
            return new VibrationChangeEvent { VibrationStatus = vibrationStatus };
        }
    }
}
