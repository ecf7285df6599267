/*
 * Gameplay window with the same fades: alpha goes from 0 to 1 on appear and from 1 to 0 on
 * disappear over 0.5 seconds, and each step waits a full second before the base coroutine resumes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace LanroTra.Systems.Windows.MainUIWindows {
    public class GamePlayWindow : BaseWindow {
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
