/*
 * Plays background music from Music assets and keeps an on/off flag for it. Initialize loads every
 * Music asset from Resources into musicList, wraps a new AudioSource in a StaticAudioSource, and
 * starts Music1. Play and UnPause find a track by name, type or both through GetMusicData.
 * ChangeMusicStatus flips the flag, broadcasts MusicStatusChangedEvent, then pauses or resumes
 * Music1.
 */
using System;
using System.Collections.Generic;
using LanroTra.Systems.AudioSystems.MusicSystem.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Save;
using UnityEngine;
using UnityEngine.Audio;
using Object = UnityEngine.Object;

namespace LanroTra.Systems.AudioSystems.MusicSystem
{
    /// <summary>
    /// Describes one track; Type gives the enum as an int, while TypeEnum keeps it typed for the
    /// lookups in MusicSystem.
    /// </summary>
    [CreateAssetMenu(menuName = "ScriptableObject/Audio/Musics")]
    public class Music : ScriptableObject, IMusicData, IListenableData
    {
        [SerializeField] private MusicType type;
        [SerializeField] private string name;
        [SerializeField] private AudioClip clip;
        [SerializeField, Range(0, 1)] private float volume;
        [SerializeField, Range(-3, 3)] private float pitch;
        [SerializeField] private bool loop;
        /// <summary>
        /// Read by the transition callback built in Initialize, which picks the first Music whose
        /// TypeEnum equals this value.
        /// </summary>
        [SerializeField] private MusicType transitionMusicType;

        public int Type => (int)type;
        public MusicType TypeEnum => type;
        public string Name => name;
        public AudioClip Clip => clip;
        public float Volume => volume;
        public float Pitch => pitch;
        public bool Loop => loop;
        public MusicType TransitionMusicType => transitionMusicType;
    }

    [DisallowMultipleComponent]
    public class MusicSystem : BaseSystem<MusicSystem>, IAudioSystem
    {
        [SerializeField] private AudioMixerGroup musicMixerGroup;
        /// <summary>
        /// Initialize replaces this with what Resources.LoadAll finds, so entries set in the
        /// Inspector are not kept.
        /// </summary>
        [SerializeField] private List<Music> musicList;
        private StaticAudioSource<Music> staticAudioSource;
        
        [SavedAs("Galnono.Music.IsMusicEnabled")] private bool isMusicEnabled;

        /// <summary>
        /// Uses the singleton Instance's source while this object's staticAudioSource is still
        /// null.
        /// </summary>
        public AudioSource AudioSource
            => staticAudioSource != null ? staticAudioSource.AudioSource : Instance.staticAudioSource.AudioSource;

        public AudioMixerGroup AudioMixerGroup => musicMixerGroup;

        public bool IsMusicEnabled
        {
            get => isMusicEnabled;
            private set => isMusicEnabled = value;
        }

        public override void Initialize()
        {
            IsMusicEnabled = true;

            musicList = new List<Music>(Resources.LoadAll<Music>("AudioSystem/Musics"));
            staticAudioSource = new StaticAudioSource<Music>(
                gameObject.AddComponent<AudioSource>(),
                _onMusicFinished: _music => { },
                _getTransitionMusic: _music =>
                {
                    // Find returns null when no Music has the transition type.
                    return musicList.Find(_musicData => _musicData.TypeEnum == _music.TransitionMusicType);
                });

            // The saved on/off flag is read after this (true is its default); PostLoad pauses the
            // music when the player had turned it off.
            Play(musicType: GetMusicType());
        }

        public override void PostLoad()
        {
            if (!IsMusicEnabled) Pause();
        }
        
        public void Play(string name = null, MusicType musicType = MusicType.None)
        {
            var _music = GetMusicData(name, musicType);
            
            if (_music != null)
            {
                // Loop is set on the shared AudioSource before playing, so each track's own Loop
                // flag replaces the previous track's.
                AudioSource.loop = _music.Loop;
                staticAudioSource.Play(_music, false);
            }
            else
            {
                Debug.LogError($"There is no music with name: {name} and type: {musicType}", this);
            }
        }
        
        public void Pause()
        {
            staticAudioSource.Pause();
        }

        public void UnPause(string name = null, MusicType musicType = MusicType.None)
        {
            var _music = GetMusicData(name, musicType);
            
            if (_music != null)
            {
                staticAudioSource.UnPause(_music);
            }
            else
            {
                Debug.LogError($"There is no music with name: {name} and type: {musicType}", this);
            }
        }
        
        public void Stop()
        {
            staticAudioSource.Stop();
        }

        private IMusicData GetMusicData(string name = null, MusicType musicType = MusicType.None)
        {
            // Whitespace counts as no name, and a request with neither name nor type gets null, so
            // Play and UnPause log an error. Example: Play("Theme") takes the first asset named
            // Theme of any type.
            if (string.IsNullOrWhiteSpace(name) && musicType == MusicType.None) return null;
            
            if (string.IsNullOrWhiteSpace(name))
                return musicList.Find(_music => _music.TypeEnum == musicType);
            if (musicType == MusicType.None)
                return musicList.Find(_music => _music.Name == name);
            
            // Filtering by type and then by name returns the first asset that matches both; later
            // duplicates are ignored.
            var _musics = musicList.FindAll(_music => _music.TypeEnum == musicType);
            
            return _musics.Find(_music => _music.Name == name);
        }

        public bool ChangeMusicStatus()
        {
            IsMusicEnabled = !IsMusicEnabled;
            
            // Listeners get the new flag before the audio is paused or resumed; the method returns
            // true in every case.
            EventManager.Send(MusicStatusChangedEvent.Create(IsMusicEnabled));

            if (!IsMusicEnabled)
            {
                Pause();
            }
            else
            {
                UnPause(musicType: GetMusicType());
            }
            
            return true;
        }

        /// <summary>
        /// Fixed to Music1, so start-up and every resume use the same track.
        /// </summary>
        private MusicType GetMusicType() => MusicType.Music1;
    }
}
