/*
 * Offers one public method per Nice Vibrations preset, each calling HapticPatterns.PlayPreset
 * directly, so a preset plays without VibrationSystem's enabled flag or time check.
 */
using Lofelt.NiceVibrations;
using static Lofelt.NiceVibrations.HapticPatterns;
using UnityEngine;

namespace LanroTra.Systems.Vibration.Example
{
    public class VibrationDeneme : MonoBehaviour
    {
        /// <summary>
        /// Each method takes no arguments and returns void, so each one can be bound to a
        /// parameterless callback.
        /// </summary>
        public void _Failure()
        {
            HapticPatterns.PlayPreset(PresetType.Failure);
        }

        public void _Heavy()
        {
            HapticPatterns.PlayPreset(PresetType.HeavyImpact);
        }

        public void _Light()
        {
            HapticPatterns.PlayPreset(PresetType.LightImpact);
        }

        public void _Selection()
        {
            HapticPatterns.PlayPreset(PresetType.Selection);
        }

        public void _Medium()
        {
            HapticPatterns.PlayPreset(PresetType.MediumImpact);
        }

        public void _Success()
        {
            HapticPatterns.PlayPreset(PresetType.Success);
        }

        public void _Warning()
        {
            HapticPatterns.PlayPreset(PresetType.Warning);
        }
    }
}
