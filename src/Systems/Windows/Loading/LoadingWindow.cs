/*
 * Loading overlay that fades its canvas group from 0 to 1 over one second when appearing and back
 * to 0 over one second when disappearing. Each coroutine waits on a flag that the tween's
 * OnComplete clears. Before disappearing, it deactivates a GameObject tagged WorldCamera if one
 * exists. Other code reaches it through the static Window property and toggles its reels and
 * waiting circle.
 */
using System;
using System.Collections;
using DG.Tweening;
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.Systems.Windows.Loading
{
    public class LoadingWindow : BaseWindow
    {
        [Serializable]
        public class LoadingWindowParts
        {
            public RectTransform Frame;
        }

        [SerializeField] private LoadingWindowParts parts;
        [SerializeField] private GameObject reels;
        [SerializeField] private GameObject waitingCircle;

        public LoadingWindowParts Parts => parts;

        public static LoadingWindow Window => WindowSystem.Instance.Get<LoadingWindow>();

        public void PlayGamesForReels() => reels.SetActive(true);

        public void StopAllGamesForReels() => reels.SetActive(false);

        public void HideWaitingCircle() => waitingCircle.SetActive(false);

        protected override void Initialize()
        {
        }

        /// <summary>
        /// Alpha is set to 0 here so the appear fade starts from hidden.
        /// </summary>
        protected override void OnPreAppear()
        {
            SetCanvasGroupAlpha(0);
        }

        protected override IEnumerator AppearProgress()
        {
            var fading = true;
            // The getter always returns 0, so the tween starts at 0 whatever the current alpha is.
            DOTween.To(() => 0f, x => SetCanvasGroupAlpha(x), 1, 1).OnComplete(() => fading = false);
            yield return new WaitUntil(() => !fading);
        }

        protected override void OnPreDisappear()
        {
            var worldCamera = GameObject.FindWithTag("WorldCamera");
            if (worldCamera != null)
                worldCamera.SetActive(false);
        }

        protected override IEnumerator DisappearProgress()
        {
            var fading = true;
            DOTween.To(() => 1f, x => SetCanvasGroupAlpha(x), 0, 1)
                .OnComplete(() => fading = false);
            yield return new WaitUntil(() => !fading);
        }

        private void SetCanvasGroupAlpha(float alpha)
        {
            canvasGroup.alpha = alpha;
        }
    }
}
