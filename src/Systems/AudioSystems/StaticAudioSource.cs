using LanroTra.Systems.CoreSystems;
using LanroTra.Systems.CoreSystems.Registry;
using LanroTra.Tools;
using UnityEngine;
using UnityEngine.Audio;

namespace LanroTra.Systems.AudioSystems
{
    /// <summary>
    /// One AudioSource under the systems registry, shared by every play call; each call overwrites
    /// its clip, volume and pitch.
    /// </summary>
    public class StaticAudioSource<TListenableData> where TListenableData: IListenableData
    {
        private AudioSource audioSource;

        private AudioMixerGroup audioMixerGroup;

        public AudioSource AudioSource => audioSource;

        /// <summary>
        /// Must run before Play or AudioSource; until then the source is null.
        /// </summary>
        public void CreateSource()
        {
            var obj = CreateAudioSourceGameObject();
            SetAudioSource(obj);
        }

        public void Play(IListenableData listenableData, bool playOneShot = true)
        {
            SetSourceToListenableData(listenableData);

            if (playOneShot)
            {
                // One-shot lets a new click overlap sounds still playing, while Play would cut off
                // the current clip.
                audioSource.PlayOneShot(audioSource.clip);
            }
            else
            {
                audioSource.Play();
            }
        }

        private void SetSourceToListenableData(IListenableData listenableData)
        {
            audioSource.clip = listenableData.Clip;
            audioSource.volume = listenableData.Volume;
            audioSource.pitch = listenableData.Pitch;
        }

        private GameObject CreateAudioSourceGameObject()
        {
            // The object is named after the data type, so each instantiation is easy to spot in
            // the hierarchy.
            var gameobject = new GameObject(typeof(TListenableData).Name, typeof(AudioListener));
            
            gameobject.transform.SetParent(SystemsRegistry.Instance.transform);
            var listener = gameobject.GetComponent<AudioListener>();
            // The AudioListener that came with the object is removed at once, leaving a plain
            // child of the registry to hold the AudioSource.
            Object.Destroy(listener);

            return gameobject;
        }

        private void SetAudioSource(GameObject gameObject)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }
}
