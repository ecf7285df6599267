// Stand-in for Nice Vibrations (Lofelt.NiceVibrations and the older MoreMountains.NiceVibrations): haptics recorded through Debug.Log.
using UnityEngine;

namespace Lofelt.NiceVibrations
{
    public static class HapticPatterns
    {
        public enum PresetType { None, Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact, SoftImpact }

        public static void PlayPreset(PresetType presetType) => Debug.Log("[Haptics] preset " + presetType);
    }

    public static class DeviceCapabilities
    {
        /// <summary>The stand-in device plays every preset (through the log).</summary>
        public static bool isVersionSupported => true;
    }
}

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { LightImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type, bool defaultToRegularVibrate = false) => Debug.Log("[Haptics] haptic " + type);
    }
}
