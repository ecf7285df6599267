/*
 * Holds one set of AudioSource settings as an editor-made asset. SoundComponent.CreateSource
 * copies each value onto the source it adds, and applies the nested 3D settings only when that
 * object is present.
 */
using UnityEngine;

namespace LanroTra.Systems.AudioSystems
{
    [CreateAssetMenu(menuName = "ScriptableObject/Audio/AudioableData")]
    public class AudioableData : ScriptableObject, IAudioableData
    {
        [SerializeField]
        private int priority;

        [SerializeField]
        private float volume;

        [SerializeField]
        private float pitch;

        [SerializeField]
        private float stereoPan;

        [SerializeField]
        private float spatialBlend;

        [SerializeField]
        private float reverbZoneMix;

        /// <summary>
        /// If this is left null, the 3D fields of the source keep Unity's defaults.
        /// </summary>
        [SerializeField]
        private ThreeDSoundSettings threeDSoundSettings;

        public int Priority => priority;

        public float Volume => volume;

        public float Pitch => pitch;

        public float StereoPan => stereoPan;

        public float SpatialBlend => spatialBlend;

        public float ReverbZoneMix => reverbZoneMix;

        public ThreeDSoundSettings ThreeDSoundSettings => threeDSoundSettings;
    }
}
