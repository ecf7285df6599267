/*
 * Turns sound effects on and off and plays them. Sounds for each object arrive from SoundComponent
 * through Play. UI sounds play on one shared source, which Initialize creates and routes to the
 * sound mixer group. Both paths return at once while IsSoundEnabled is false. ChangeSoundStatus
 * flips that flag and broadcasts the new value as a SoundStatusChangedEvent. A UI sound can be
 * passed in directly or looked up in uiSounds by name or type.
 */
using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.AudioSystems.SoundSystem.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Save;
using UnityEngine;
using UnityEngine.Audio;

namespace LanroTra.Systems.AudioSystems.SoundSystem
{
    [DisallowMultipleComponent]
    public class SoundSystem : BaseSystem<SoundSystem>, IListenable, IAudioSystem
    {
        [SerializeField]
        private AudioMixerGroup soundMixerGroup;

        [SerializeField]
        private List<Sound> uiSounds;
        
        /// <summary>
        /// Null until Initialize runs, so AudioSource and PlayUI need Initialize to run first.
        /// </summary>
        StaticAudioSource<Sound> uiStaticAudioSource;
        
        /// <summary>
        /// The field's C# default is false, and while it is false both play paths return early.
        /// </summary>
        [SavedAs("Galnono.Sound.IsSoundEnabled")]
        private bool isSoundEnabled;

        public AudioMixerGroup AudioMixerGroup => soundMixerGroup;

        public AudioSource AudioSource => uiStaticAudioSource.AudioSource;

        public bool IsSoundEnabled
        {
            get => isSoundEnabled;
            private set => isSoundEnabled = value;
        }
        
        public override void Initialize()
        {
            uiStaticAudioSource = new StaticAudioSource<Sound>();
            uiStaticAudioSource.CreateSource();
            
            uiStaticAudioSource.AudioSource.outputAudioMixerGroup = soundMixerGroup;
        }

        /// <summary>
        /// Returns at once while sound is off; otherwise plays the sound once on the soundable's source.
        /// </summary>
        public void Play(ISoundable soundable, Sound sound)
        {
            if (!IsSoundEnabled)
            {
                return;
            }

            // Uses only the clip and the sound's volume, which scales the source's own volume.
            // Pitch and the other settings stay as CreateSource set them on the soundable's
            // source.
            soundable.AudioSource.PlayOneShot(sound.Clip, sound.Volume);
        }

        public bool ChangeSoundStatus()
        {
            // Example: true becomes false, the event carries false, and false is returned.
            IsSoundEnabled = !IsSoundEnabled;
            EventManager.Send(SoundStatusChangedEvent.Create(IsSoundEnabled));

            return IsSoundEnabled;
        }

        /// <summary>
        /// A non-empty name wins over the type. Passing neither, or matching no entry in uiSounds,
        /// throws. With duplicates, the first match wins.
        /// </summary>
        private ISoundData GetSoundData(string name = "", SoundType soundType = SoundType.None)
        {
            ISoundData soundData;
            // SoundType.None stands for "no type given".
            if (string.IsNullOrEmpty(name) && soundType == SoundType.None)
            {
                throw new System.Exception("Music Type Or name is not assigned to Sound");
            }

            if (!string.IsNullOrEmpty(name))
            {
                soundData = uiSounds.FirstOrDefault(x => x.Name == name);
                if (soundData == null)
                {
                    throw new System.Exception("Ui Sound data is null");
                }
            }
            else
            {
                soundData = uiSounds.FirstOrDefault(x => x.TypeEnum == soundType);

                if (soundData == null)
                {
                    throw new System.Exception("Ui Sound data is null");
                }
            }

            return soundData;
        }

        public void PlayUI(ISoundData soundData = null, string name = "", SoundType soundType = SoundType.None)
        {
            if (!IsSoundEnabled)
            {
                return;
            }

            // A sound passed in skips the lookup, so it does not have to be in uiSounds.
            if (soundData == null)
            {
                soundData = GetSoundData(name, soundType);
            }
            
            uiStaticAudioSource.Play(soundData);
        }
    }
}
