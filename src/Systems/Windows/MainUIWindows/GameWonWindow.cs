/*
 * Level-complete window that shows the current level's end sprite and stage name before each
 * appearance, then fades in like the other main windows.
 */
using System.Collections;
using DG.Tweening;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Windows.MainUIWindows {
    public class GameWonWindow : BaseWindow {
        [SerializeField]
        private Image stageImage;

        [SerializeField]
        private TextMeshProUGUI stageNameText;

        /// <summary>
        /// Runs before the appear delay while alpha is still 0. If the current level is not a
        /// LevelData, the image and text keep whatever they last showed.
        /// </summary>
        protected override void OnPreAppear() {
            var stageInfo = LevelSystem.Instance.CurrentLevel as LevelData;

            if (stageInfo != null) {
                stageImage.sprite = stageInfo.levelEndSprite;
                stageNameText.text = stageInfo.StageName;
            }
        }

        protected override IEnumerator AppearProgress() {
            CanvasGroup.alpha = 0;

            CanvasGroup.DOFade(1, 0.5f);

            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// The tween starts from 1 whatever the current alpha is, so the window snaps back to
        /// opaque first if the base coroutine has already set alpha to 0.
        /// </summary>
        protected override IEnumerator DisappearProgress() {
            float alpha = 1;

            DOVirtual.Float(alpha, 0, 0.5f, (x) => { CanvasGroup.alpha = x; });

            yield return new WaitForSeconds(1);
        }

        public void _NextButton() {}
    }
}
