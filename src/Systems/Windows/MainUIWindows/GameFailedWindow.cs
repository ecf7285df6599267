/*
 * Failed-game window whose appear step fades alpha from 0 to 1 over 0.5 seconds with DOTween and
 * whose disappear step fades it from 1 to 0; each step holds the base coroutine for one second.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace LanroTra.Systems.Windows.MainUIWindows {
    public class GameFailedWindow : BaseWindow {
        protected override IEnumerator AppearProgress() {
            CanvasGroup.alpha = 0;

            CanvasGroup.DOFade(1, 0.5f);

            yield return new WaitForSeconds(1);
        }

        protected override IEnumerator DisappearProgress() {
            float alpha = 1;

            DOVirtual.Float(alpha, 0, 0.5f, (x) => { CanvasGroup.alpha = x; });

            yield return new WaitForSeconds(1);
        }

        public void _RetryButton() {}
    }
}
