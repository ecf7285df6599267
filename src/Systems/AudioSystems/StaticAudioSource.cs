/*
 * Wraps one AudioSource and plays IListenableData on it, first copying the data's clip, volume and
 * pitch onto the source. The source is either passed in or created on its own GameObject under
 * Galnono.Instance. SoundSystem creates an instance for UI sounds with the parameterless
 * constructor, which leaves the source null until CreateSource is called. Pause, UnPause and Stop
 * act on that same source.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace LanroTra.Systems.AudioSystems
{
    public class StaticAudioSource<TListenableData> where TListenableData: IListenableData
    {
        private AudioSource audioSource;

        private AudioMixerGroup audioMixerGroup;

        public AudioSource AudioSource => audioSource;

        public StaticAudioSource() {}

        /// <summary>
        /// The callbacks are not called: nothing detects the end of a track.
        /// </summary>
        public StaticAudioSource(AudioSource source, System.Action<TListenableData> _onMusicFinished, System.Func<TListenableData, TListenableData> _getTransitionMusic)
        {
            audioSource = source;
        }

        public void CreateSource()
        {
            var obj = CreateAudioSourceGameObject();
            SetAudioSource(obj);
        }

        public void Play(IListenableData listenableData, bool playOneShot = true)
        {
            SetSourceToListenableData(listenableData);

            // A one-shot plays over anything already sounding on the source. Play() instead
            // restarts the assigned clip from its beginning.
            if (playOneShot)
            {
                audioSource.PlayOneShot(audioSource.clip);
            }
            else
            {
                audioSource.Play();
            }
        }

        public void Pause()
        {
            audioSource.Pause();
        }

        /// <summary>
        /// Resumes the same clip; another track is played from its start.
        /// </summary>
        public void UnPause(IListenableData data)
        {
            if (audioSource.clip == data.Clip)
                audioSource.UnPause();
            else
                Play(data, false);
        }

        public void Stop()
        {
            audioSource.Stop();
        }

        private void SetSourceToListenableData(IListenableData listenableData)
        {
            audioSource.clip = listenableData.Clip;
            audioSource.volume = listenableData.Volume;
            audioSource.pitch = listenableData.Pitch;
        }

        private GameObject CreateAudioSourceGameObject()
        {
            // The GameObject is named after the data type, for example "Sound" for SoundSystem's
            // instance.
            var gameobject = new GameObject(typeof(TListenableData).Name, typeof(AudioListener));
            
            gameobject.transform.SetParent(Galnono.Instance.transform);
            var listener = gameobject.GetComponent<AudioListener>();
            // Removes the AudioListener added with the object. Object.Destroy takes effect at the
            // end of the frame.
            Object.Destroy(listener);

            return gameobject;
        }

        private void SetAudioSource(GameObject gameObject)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }
}
