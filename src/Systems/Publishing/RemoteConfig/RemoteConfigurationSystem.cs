using System;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.Ad;
using LanroTra.Systems.Save;
using UnityEngine;

namespace LanroTra.Systems.Publishing.RemoteConfig
{
    public class RemoteConfigurationSystem : BaseSystem<RemoteConfigurationSystem>
    {
        private LevelSystem _levelSystem;
        /// <summary>
        /// Cached on first use; if LevelSystem.Instance is still null then, the lookup repeats on
        /// the next access.
        /// </summary>
        private LevelSystem levelSystem => _levelSystem = _levelSystem ?? LevelSystem.Instance;

        public int RateUsLevel { get; set; }

        /// <summary>
        /// There is no remote backend, so both flags stay false.
        /// </summary>
        public bool IsForceBaseGame { get; set; }

        public bool IsFreezeProgression { get; set; }

        public static int RCInterstitialFrequency;
        public static int InterstitialStartLevel;
        public static int InterstitialLevelFrequency;

        /// <summary>
        /// There is no remote backend, so the values keep their defaults and onFetched runs at
        /// once.
        /// </summary>
        public static void FetchRemoteValues(Action onFetched)
        {
            onFetched();
        }

        public static T TryGetJson<T>(string json, T defaultValue)
        {
            try
            {
                // Any exception from parsing, including malformed or null input, is swallowed and
                // the caller's default is returned.
                return MiniJSON.Json.Deserialize<T>(json);
            }
            catch
            {
                return defaultValue;
            }
        }
    }
}
