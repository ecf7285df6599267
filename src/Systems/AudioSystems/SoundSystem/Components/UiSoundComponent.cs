using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.Systems.AudioSystems.SoundSystem.Components
{
#if UNITY_EDITOR
    using Sirenix.OdinInspector;
#endif
    public class UiSoundComponent : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private Sound sound;

        public void OnPointerClick(PointerEventData eventData)
        {
            SoundSystem.Instance.PlayUI(soundData: sound);
        }
    }
}
