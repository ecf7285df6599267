/*
 * Gives a GameObject its own AudioSource for sound effects, set up from an optional AudioableData
 * asset, and plays one of its listed sounds by type through SoundSystem. Awake creates the source
 * and reads the mixer group from SoundSystem.Instance, so SoundSystem.Instance must already exist
 * at that point. Playback goes through SoundSystem.Play, which drops the request while sound is
 * off.
 */
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.AudioSystems.SoundSystem.Events;
using UnityEngine;
using UnityEngine.Audio;
using Object = UnityEngine.Object;

namespace LanroTra.Systems.AudioSystems.SoundSystem.Components
{
    public class SoundComponent : MonoBehaviour, ISoundable, IListenable
    {
        [SerializeField]
        private AudioableData audioableData;
        
        [SerializeField]
        private Sound[] sounds;

        private AudioSource audioSource;

        public Sound[] Sounds => sounds;
        
        public AudioSource AudioSource => audioSource;

        private void Awake()
        {
            CreateSource();
        }

        public void CreateSource()
        {
            // Each call adds another AudioSource, and Awake already calls this method once.
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            audioSource.outputAudioMixerGroup = SoundSystem.Instance.AudioMixerGroup;

            // Without a data asset, the source keeps Unity's defaults except for playOnAwake and
            // the mixer group.
            if (audioableData == null)
            {
                return;
            }

            audioSource.priority = audioableData.Priority;
            audioSource.volume = audioableData.Volume;
            audioSource.pitch = audioableData.Pitch;
            audioSource.panStereo = audioableData.StereoPan;
            audioSource.spatialBlend = audioableData.SpatialBlend;
            audioSource.reverbZoneMix = audioableData.ReverbZoneMix;

            var threeDSettings = audioableData.ThreeDSoundSettings;

            if (threeDSettings != null)
            {
                audioSource.dopplerLevel = threeDSettings.DopplerLevel;
                audioSource.spread = threeDSettings.Spread;
                audioSource.rolloffMode = threeDSettings.VolumeRolloff;
                audioSource.minDistance = threeDSettings.DistanceMin;
                audioSource.maxDistance = threeDSettings.DistanceMax;

                // Unity uses this curve only while the rolloff mode is Custom.
                if (threeDSettings.DistanceCurve != null)
                {
                    audioSource.SetCustomCurve(AudioSourceCurveType.CustomRolloff, threeDSettings.DistanceCurve);
                }
            }
        }

        public void Play(SoundType soundType)
        {
            // Scans the array in order, skips null entries and plays only the first match. If
            // nothing matches, nothing plays.
            foreach (var sound in sounds)
            {
                if (sound != null && sound.TypeEnum == soundType)
                {
                    SoundSystem.Instance.Play(this, sound);
                    return;
                }
            }
        }
    }
}
