/*
 * Main menu window: appear fades alpha from 0 to 1 over 0.5 seconds, disappear fades it from 1 to
 * 0, and both steps wait a further 0.5 seconds before the base coroutine continues.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace LanroTra.Systems.Windows.MainUIWindows {
    public class MainMenuWindow : BaseWindow {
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
    }
}
