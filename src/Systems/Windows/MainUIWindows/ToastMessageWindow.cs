/*
 * Shows a short text message. ShowPanel sets the text, activates the window and starts Appear. The
 * panel then scales and fades in over 0.25 s, stays two seconds, scales and fades out over 0.25 s,
 * and deactivates, about 2.5 s in all.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace LanroTra.Systems.Windows.MainUIWindows
{
    public class ToastMessageWindow : BaseWindow
    {
        [SerializeField] private CanvasGroup textCanvasGroup;
        [SerializeField] private RectTransform textPanelRectTransform;
        [SerializeField] private TextMeshProUGUI toastText;

        /// <summary>
        /// The panel fades and scales in over 0.25 s.
        /// </summary>
        protected override IEnumerator AppearProgress()
        {
            CanvasGroup.alpha = 1;
            textCanvasGroup.alpha = 0;
            // Scale and text alpha start at zero on every show, while the outer CanvasGroup is set
            // fully visible, so only the inner panel animates.
            textPanelRectTransform.localScale = Vector3.zero;

            textCanvasGroup.DOFade(1, 0.25f);
            textPanelRectTransform.DOScale(1, 0.25f).SetEase(Ease.OutBack);

            yield return new WaitForSeconds(0.25f);
        }

        protected override IEnumerator DisappearProgress()
        {
            textCanvasGroup.DOFade(0, 0.25f);
            textPanelRectTransform.DOScale(0, 0.25f);

            yield return new WaitForSeconds(0.25f);
        }

        /// <summary>
        /// The toast stays two seconds, then disappears by itself and deactivates.
        /// </summary>
        protected override void OnAppearingComplete()
        {
            DOTween.Sequence().AppendInterval(2f).AppendCallback(() => Disappear(disActivate: true));
        }

        /// <summary>
        /// Disabling clears the text and restores the text panel to full scale and alpha, so the
        /// window rests in a visible state until the next ShowPanel.
        /// </summary>
        void OnDisable()
        {
            toastText.text = "";
            textPanelRectTransform.localScale = Vector3.one;
            textCanvasGroup.alpha = 1;
        }

        public void ShowPanel(string message)
        {
            toastText.text = message;

            SetActive();
            Appear();
        }
    }
}
