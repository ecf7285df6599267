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

        protected override IEnumerator AppearProgress()
        {
            return null;
        }

        protected override IEnumerator DisappearProgress()
        {
            return null;
        }

        /// <summary>
        /// Clears the text and restores scale and alpha on disable, so the next show starts from a
        /// blank, full-size, opaque panel wherever an animation stopped.
        /// </summary>
        void OnDisable()
        {
            toastText.text = "";
            textPanelRectTransform.localScale = Vector3.one;
            textCanvasGroup.alpha = 1;
        }

        public void ShowPanel(string message)
        {
        }
    }
}
