// Stand-in for UnityEngine audio (AudioSource, AudioClip, AudioListener, their enums) and UnityEngine.Audio mixer types.
// No sound device: a source keeps its settings and play position in engine time, and every play is logged and recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public enum AudioSourceCurveType { CustomRolloff = 0, SpatialBlend = 1, ReverbZoneMix = 2, Spread = 3 }

    public sealed class AudioClip : Object
    {
        private AudioClip() { }

        /// <summary>Seconds; 0 for a placeholder clip.</summary>
        [field: SerializeField] public float length { get; private set; }
    }

    public sealed class AudioListener : Behaviour
    {
        private AudioListener() { }
    }

    /// <summary>
    /// Plays in unscaled engine time, as audio ignores Time.timeScale: a clip ends after its length (scaled by pitch) unless it loops.
    /// One-shots overlap and do not count for isPlaying.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        /// <summary>host: names of the clips played (Play and PlayOneShot) since the last reset, in order.</summary>
        public static readonly List<string> Played = new List<string>();

        static AudioSource() => EngineHost.OnReset(() => Played.Clear());

        [SerializeField] private AudioClip m_audioClip;
        [SerializeField] private float m_Volume = 1f;
        [field: SerializeField] public float pitch { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool playOnAwake { get; set; } = true;
        [field: SerializeField] public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        [field: SerializeField] public int priority { get; set; } = 128;
        [field: SerializeField] public float panStereo { get; set; }
        [field: SerializeField] public float spatialBlend { get; set; }
        [field: SerializeField] public float reverbZoneMix { get; set; } = 1f;
        [field: SerializeField] public float dopplerLevel { get; set; } = 1f;
        [field: SerializeField] public float spread { get; set; }
        [field: SerializeField] public AudioRolloffMode rolloffMode { get; set; }
        [field: SerializeField] public float minDistance { get; set; } = 1f;
        [field: SerializeField] public float maxDistance { get; set; } = 500f;
        private readonly Dictionary<AudioSourceCurveType, AnimationCurve> curves = new Dictionary<AudioSourceCurveType, AnimationCurve>();

        private bool playing, paused;
        private float playedBefore;   // seconds of the clip played before the last start/resume
        private float resumedAt;      // Time.unscaledTime at the last start/resume

        private AudioSource() { }

        public AudioClip clip { get => m_audioClip; set => m_audioClip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }

        /// <summary>Seconds into the clip.</summary>
        public float time => playing ? playedBefore + (paused ? 0f : (Time.unscaledTime - resumedAt) * Math.Abs(pitch)) : 0f;

        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                if (loop || clip == null || time < clip.length) return true;
                playing = false;
                return false;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            paused = false;
            playedBefore = 0f;
            resumedAt = Time.unscaledTime;
            Record(clip, "", volume);
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            Record(clip, "one shot, ", volume * volumeScale);
        }

        public void Pause()
        {
            if (!playing || paused) return;
            playedBefore = time;
            paused = true;
        }

        public void UnPause()
        {
            if (!playing || !paused) return;
            paused = false;
            resumedAt = Time.unscaledTime;
        }

        public void Stop()
        {
            playing = paused = false;
            playedBefore = 0f;
        }

        public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) => curves[type] = curve;

        private void Record(AudioClip c, string kind, float vol)
        {
            Played.Add(c.name);
            Debug.Log($"[Audio] play {c.name} ({kind}volume {vol:0.##}, pitch {pitch:0.##}{(loop && kind == "" ? ", loop" : "")}) on {gameObject.name}");
        }

        private void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        private void OnDisable() => Stop();
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private protected AudioMixer() { }
    }

    public class AudioMixerGroup : Object
    {
        private protected AudioMixerGroup() { }
    }
}
