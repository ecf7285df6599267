using DG.Tweening;
using LanroTra.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Windows.LevelUp
{
    public partial class UnlockedItemEntryView : MonoBehaviour
    {
        [SerializeField] private RectTransform shineRect;
        [SerializeField] private Image objectImage;
        
        /// <summary>
        /// Replays the appearance animation each time the view is activated, including on every
        /// level-up popup.
        /// </summary>
        private void OnEnable()
        {
            OnAppearanceStart();
        }
        
        public void UpdateView(Sprite objectSprite)
        {
            objectImage.sprite = objectSprite;
        }

        public void SetActive(bool isActive) => gameObject.SetActive(isActive);
    }
}
