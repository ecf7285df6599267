/*
 * Runs the upgrade window, which lists one UpgradeItemEntryView per object of the current stage
 * and hosts the stage-end card. From Start until OnDestroy it listens for condition updates and
 * level loads, refreshing the card each time with the level-up flag read from PlayerPrefs.
 * OnPreAppear binds the rows and announces them through UpgradeViewsCreatedEvent before anything
 * is animated. AppearProgress then slides the content in and pops the rows in turn.
 * DisappearProgress slides the content out and hides it, and callbacks fire before appearing,
 * after appearing and after disappearing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LanroTra.Constants;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.LevelEnd.Events;
using LanroTra.OrderLinker.Upgrade.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Windows;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Windows.Upgrade
{
    public partial class UpgradeWindow : BaseWindow
    {
        [Header("References")]
        [SerializeField] private Image blockerImage;
        [SerializeField] private RectTransform contentRectTransform;
        [SerializeField] private List<UpgradeItemEntryView> views;

        [SerializeField] private UpgradeStageEndView stageEndView;
        
        /// <summary>
        /// Rows bound for the current opening; OnPreAppear rebuilds the list and AppearProgress
        /// uses it for the staggered pop.
        /// </summary>
        private List<UpgradeItemEntryView> _activeViews;
        
        private LevelSystem _levelSystem;
        /// <summary>
        /// Resolved from LevelSystem.Instance on first use and cached from then on.
        /// </summary>
        private LevelSystem LevelSystem => _levelSystem ??= LevelSystem.Instance;
        
        public Action OnPreAppearCallback;
        public Action OnAppearCompleted;
        public Action OnDisappearCompleted;

        protected override void Start()
        {
            // Both handlers refresh the stage-end card, whether the window is shown or not.
            EventManager.RegisterHandler<LevelEndConditionsUpdatedEvent>(OnLevelEndConditionsUpdated);
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }
        
        protected override void OnDestroy()
        {
            EventManager.UnregisterHandler<LevelEndConditionsUpdatedEvent>(OnLevelEndConditionsUpdated);
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        private void OnLevelEndConditionsUpdated(LevelEndConditionsUpdatedEvent data)
        {
            LevelData currentLevelData = LevelSystem.CurrentLevel as LevelData;
            LevelData nextLevelData = LevelSystem.GetNextLevelData();
            // A missing key reads as 0, so the card stays locked until the flag is stored as 1.
            bool readyForLevelUp = PlayerPrefs.GetInt(GalnonoConstants.PLAYER_PREFS_REACHED_LEVEL_UP_CONDITIONS, 0) == 1;
            stageEndView.UpdateView(currentLevelData, nextLevelData, data.CurrencyConditionSatisfied, data.GridLevelConditionSatisfied, data.ObjectUpgradeConditionSatisfied, readyForLevelUp);
        }

        private void OnLevelLoaded(LevelLoadedEvent data)
        {
            LevelData currentLevelData = LevelSystem.CurrentLevel as LevelData;
            LevelData nextLevelData = LevelSystem.GetNextLevelData();
            bool readyForLevelUp = PlayerPrefs.GetInt(GalnonoConstants.PLAYER_PREFS_REACHED_LEVEL_UP_CONDITIONS, 0) == 1;
            // No condition is known right after a load, so all three are passed as false and both
            // hint rects show until the next conditions event.
            stageEndView.UpdateView(currentLevelData, nextLevelData, false, false, false, readyForLevelUp);
        }

        protected override void OnPreAppear()
        {
            // A fresh list each time the window opens, with one row per object of the stage; the
            // rows are handed out to be filled before AppearProgress runs.
            _activeViews = new List<UpgradeItemEntryView>();
            // Only the first objects.Count rows are bound; rows left over from a larger earlier
            // stage are not changed here.
            var objects = (LevelSystem.CurrentLevel as LevelData).GridObjectsData.Objects;
            AddMissingViews(objects);
            for (int i = 0; i < objects.Count; i++)
            {
                views[i].SetObjectData(objects[i]);
                _activeViews.Add(views[i]);
            }
            EventManager.Send(UpgradeViewsCreatedEvent.Create(_activeViews));
            OnPreAppearCallback?.Invoke();
        }

        protected override IEnumerator AppearProgress()
        {
            // The blocker becomes the first sibling so it draws behind the content, and its
            // transform is reset before it is shown.
            blockerImage.transform.SetAsFirstSibling();
            blockerImage.transform.localPosition = Vector3.zero;
            blockerImage.transform.localRotation = Quaternion.identity;
            blockerImage.transform.localScale = Vector3.one;
            blockerImage.gameObject.SetActive(true);

            contentRectTransform.DOKill();
            // Two zero-duration moves set the start position, and the loop waits until no tween
            // remains on the content before the 0.25 s OutCubic slide to Y 0.
            contentRectTransform.DOAnchorPosY(contentRectTransform.sizeDelta.y, 0);

            contentRectTransform.gameObject.SetActive(true);
            contentRectTransform.DOAnchorPosY(10, 0);
            while (DOTween.IsTweening(contentRectTransform))
                yield return null;
            contentRectTransform.DOAnchorPosY(0, 0.25f).SetEase(Ease.OutCubic);

            // Rows start 0.1 s apart by list position: with four rows the last starts at 0.3 s
            // and, lasting 0.3 s, ends at 0.6 s.
            const float baseDelay = 0;
            const float entryViewDelay = 0.1f;
            
            _activeViews.ForEach(delegate(UpgradeItemEntryView view)
            {
                // Every row is set to 75% scale before any pop starts, so rows with later delays
                // never appear at full size first.
                view.transform.localScale = Vector3.one * 0.75f;
            });
            _activeViews.ForEach(delegate(UpgradeItemEntryView view)
            {
                // On finish, DOKill(true) completes any other tween still on the row's transform.
                view.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(baseDelay + _activeViews.IndexOf(view) * entryViewDelay).OnComplete(() => view.transform.DOKill(true));
            });

            // This waits only for the content slide, so rows with longer delays may still be
            // scaling when appearing completes.
            while (DOTween.IsTweening(contentRectTransform))
                yield return null;
        }

        protected override void OnAppearingComplete()
        {
            OnAppearCompleted?.Invoke();
        }

        protected override void OnDisappearingComplete() => OnDisappearCompleted?.Invoke();

        protected override IEnumerator DisappearProgress()
        {
            // Blocker tweens are completed at once before the slide out.
            blockerImage.transform.DOKill(true);

            contentRectTransform.DOKill();
            // Snaps the content to Y -10, then eases it up to its own height over 0.25 s with
            // InCubic before deactivating it and the blocker.
            contentRectTransform.DOAnchorPosY(-10, 0);
            while (DOTween.IsTweening(contentRectTransform))
                yield return null;
            contentRectTransform.DOAnchorPosY(contentRectTransform.sizeDelta.y, 0.25f).SetEase(Ease.InCubic);
            while (DOTween.IsTweening(contentRectTransform))
                yield return null;
            contentRectTransform.gameObject.SetActive(false);

            blockerImage.gameObject.SetActive(false);
        }

        /// <summary>
        /// Grows the pool to at least one row per object by cloning views[0] under the same parent,
        /// with each clone appended after the existing rows; 3 rows and 5 objects add 2 clones, and
        /// rows are never removed.
        /// </summary>
        public void AddMissingViews(List<ObjectData> gridObjectsData)
        {
            int requiredViewCount = gridObjectsData.Count;
            int viewCount = views.Count;

            int requiredNewViewCount = requiredViewCount - viewCount;

            if (requiredNewViewCount <= 0)
                return;
            
            for (int i = 0; i < requiredNewViewCount; i++)
            {
                UpgradeItemEntryView view = Instantiate(views[0], views[0].transform.parent);
                views.Add(view);
            }
        }

        /// <summary>
        /// Returns the first row in the list, the same row that new rows are cloned from.
        /// </summary>
        public UpgradeItemEntryView GetTopLeftEntryView()
            => views[0];

        /// <summary>
        /// Listeners run once disappearing completes.
        /// </summary>
        public void RegisterCallback(Action action)
            => OnDisappearCompleted += action;
        
        public void UnregisterCallback(Action action)
            => OnDisappearCompleted -= action;

        public void _OnCloseClicked()
        {
            WindowSystem.Instance.Hide<UpgradeWindow>();
        }

        public void _OnBlockerClicked()
        {
            
        }

        /// <summary>
        /// Plays the first row's upgrade pulse.
        /// </summary>
        public void DemonstrateUpgradeIncome() => GetTopLeftEntryView().OnUpgraded();

        public void CancelUpgradeDemonstration()
        {
            // The pulse ends by itself within 0.9 s, before the next tap.
        }
    }
}
