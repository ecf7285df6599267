/*
 * Central haptics switch: every Trigger method funnels into TriggerHapticIfEnabled, which plays a
 * Nice Vibrations preset only while vibration is enabled and only when real time has moved past
 * the last played haptic. ChangeVibrationStatus flips the enabled flag and returns the new value.
 * Device support is read once in Initialize and is only reported through IsHapticsSupported;
 * triggering checks just the flag and the timestamp.
 */
using Lofelt.NiceVibrations;
using LanroTra.Systems.Save;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Vibration
{
    [DisallowMultipleComponent]
    public class VibrationSystem : BaseSystem<VibrationSystem>
    {
        /// <summary>
        /// Static, so the timestamp is shared by every VibrationSystem instance.
        /// </summary>
        private static double lastHapticTime;

        [SavedAs("Galnono.Vibration.IsVibrationEnabled")]
        private bool isVibrationEnabled;

        private bool isSupported;

        public bool IsVibrationEnabled
        {
            get => isVibrationEnabled;
            private set => isVibrationEnabled = value;
        }

        public override void Initialize()
        {
            isSupported = DeviceCapabilities.isVersionSupported;
        }

        public override void SetDefaults()
        {
        }

        public bool IsHapticsSupported()
        {
            return isSupported;
        }

        public void TriggerHaptic(HapticPatterns.PresetType vibrationType = HapticPatterns.PresetType.MediumImpact)
        {
            // PresetType.None plays nothing, so a caller can pass None to mean no haptic.
            if (vibrationType == HapticPatterns.PresetType.None)
                return;

            TriggerHapticIfEnabled(vibrationType);
        }

        public void TriggerSelection()
        {
            TriggerHapticIfEnabled(HapticPatterns.PresetType.Selection);
        }

        public void TriggerSuccess()
        {
            TriggerHapticIfEnabled(HapticPatterns.PresetType.Success);
        }

        public void TriggerWarning()
        {
            TriggerHapticIfEnabled(HapticPatterns.PresetType.Warning);
        }

        public void TriggerFailure()
        {
            TriggerHapticIfEnabled(HapticPatterns.PresetType.Failure);
        }

        public void TriggerLight()
        {
            TriggerHapticIfEnabled(HapticPatterns.PresetType.LightImpact);
        }

        public void TriggerMedium()
        {
            TriggerHapticIfEnabled(HapticPatterns.PresetType.MediumImpact);
        }

        public void TriggerHeavy()
        {
            TriggerHapticIfEnabled(HapticPatterns.PresetType.HeavyImpact);
        }

        public bool ChangeVibrationStatus()
        {
            var previousVibrationStatus = IsVibrationEnabled;
            // Example: an enabled state of true becomes false, and false is returned.
            IsVibrationEnabled = !previousVibrationStatus;

            return IsVibrationEnabled;
        }


        private void TriggerHapticIfEnabled(HapticPatterns.PresetType type)
        {
            if (!isVibrationEnabled) return;

            var currentTime = Time.realtimeSinceStartup;
            // A call whose time is not later than the last played haptic is dropped, so two calls
            // reading the same realtimeSinceStartup value play only once. The timestamp advances
            // only when a haptic actually plays.
            if (currentTime <= lastHapticTime) return;

            lastHapticTime = currentTime;
            Lofelt.NiceVibrations.HapticPatterns.PlayPreset(type);
        }
    }
}
