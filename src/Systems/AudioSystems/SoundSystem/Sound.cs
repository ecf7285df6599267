/*
 * Asset for one sound: its clip, volume and pitch, plus a type and a name that SoundSystem.PlayUI
 * and SoundComponent.Play use to pick it from their lists.
 */
using UnityEngine;

namespace LanroTra.Systems.AudioSystems.SoundSystem
{
    [CreateAssetMenu(menuName = "ScriptableObject/Audio/Sound")]
    public class Sound : ScriptableObject, ISoundData, IListenableData
    {
        [SerializeField]
        private SoundType type;

        [SerializeField]
        private string name;

        [SerializeField]
        private AudioClip clip;

        [SerializeField]
        [Range(0, 1f)]
        private float volume;

        [SerializeField]
        [Range(-3f, 3f)]
        private float pitch;

        /// <summary>
        /// Same value as TypeEnum, cast to int.
        /// </summary>
        public int Type => (int)type;

        public SoundType TypeEnum => type;
        
        public string Name => name;

        public AudioClip Clip => clip;

        public float Volume => volume;

        public float Pitch => pitch;
    }
}
