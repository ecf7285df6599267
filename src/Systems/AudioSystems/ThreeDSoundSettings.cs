/*
 * Serializable group of 3D AudioSource settings nested in AudioableData.
 * SoundComponent.CreateSource copies each field onto its source, and sets the distance curve as
 * the custom rolloff curve when it is not null.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

namespace LanroTra.Systems.AudioSystems
{
    [Serializable]
    public class ThreeDSoundSettings
    {
        [SerializeField]
        private float dopplerLevel;

        [SerializeField]
        private float spread;

        [SerializeField]
        private AudioRolloffMode volumeRolloff;

        /// <summary>
        /// Copied to minDistance and maxDistance on the source.
        /// </summary>
        [SerializeField]
        private float distanceMin;

        [SerializeField]
        private float distanceMax;

        [SerializeField]
        private AnimationCurve distanceCurve;

        public float DopplerLevel => dopplerLevel;
        
        public float Spread => spread;
        
        public AudioRolloffMode VolumeRolloff => volumeRolloff;
        
        public float DistanceMin => distanceMin;
        
        public float DistanceMax => distanceMax;

        
        public AnimationCurve DistanceCurve => distanceCurve;
    }
}
