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
