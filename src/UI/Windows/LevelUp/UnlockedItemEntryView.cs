using DG.Tweening;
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

        /// <summary>
        /// Pops the view in from zero scale and spins the shine behind it for as long as the view
        /// lives.
        /// </summary>
        private void OnAppearanceStart()
        {
            transform.DOKill();
            shineRect.DOKill();
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetLink(gameObject);
            shineRect.DORotate(new Vector3(0, 0, -360), 4f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1).SetLink(gameObject);
        }
    }
}
