/*
 * When this GameObject is clicked, plays the CurrencyUpdate sound through the SoundComponent on
 * the same object.
 */
using LanroTra.Systems.AudioSystems.SoundSystem.Components;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.Systems.AudioSystems.SoundSystem.Example
{
    [RequireComponent(typeof(SoundComponent))]
    public class SoundClickDeneme : MonoBehaviour, IPointerClickHandler
    {
        private SoundComponent _soundComponent;

        /// <summary>
        /// Looks up the component on first use and caches it. RequireComponent keeps one on the
        /// object, so the lookup finds it.
        /// </summary>
        private SoundComponent soundComponent
        {
            get
            {
                if (_soundComponent == null)
                {
                    _soundComponent = GetComponent<SoundComponent>();
                }

                return _soundComponent;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Plays only if the SoundComponent has a Sound of type CurrencyUpdate; otherwise nothing
            // happens.
            soundComponent.Play(SoundType.CurrencyUpdate);
        }
    }
}
