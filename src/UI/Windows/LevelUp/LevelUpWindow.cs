/*
 * Shows a level-up popup with two possible layouts. Before it appears, it fills a row of unlocked
 * item views with icons of objects that the current level's grid data returns for the order
 * system's level. If that list is empty, it shows the plain level-up panel instead. Input is
 * blocked, but the window stays non-interactive until appearing finishes. A click starts
 * disappearance, which fades the canvas group out, hides the blocker and then runs callbacks added
 * through RegisterCallback. The item view list only grows, by cloning its first entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LanroTra.Utility.Extentions;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Windows;
using Lofelt.NiceVibrations;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using Sequence = DG.Tweening.Sequence;

namespace LanroTra.UI.Windows.LevelUp
{
    public partial class LevelUpWindow : BaseWindow
    {
        /// <summary>
        /// The blocker is switched on in OnPreAppear and off only after the fade in
        /// DisappearProgress has ended.
        /// </summary>
        [Header("CanvasGroupFade")]
        [SerializeField] private Image blockerImage;
        
        [SerializeField] private Button blockerButton;
        [SerializeField] private Button button;
        [SerializeField] private RectTransform levelUpRect;
        [SerializeField] private RectTransform gridExpandPanelRect;
        [SerializeField] private RectTransform newItemPanelRect;
        [SerializeField] private CanvasGroup tapToContinueCanvasGroup;
        [SerializeField] private List<UnlockedItemEntryView> views;

        public Action OnDisappearCompletedCallback;
        
        protected override void OnPreAppear()
        {
            HapticPatterns.PlayPreset(HapticPatterns.PresetType.SoftImpact);
            
            blockerImage.gameObject.SetActive(true);
            
            // Kills tweens still running on the canvas group, such as an unfinished fade from
            // DisappearProgress, so they cannot keep changing it while the window opens; raycasts
            // are blocked, but taps are ignored until OnAppearingComplete makes the group
            // interactable.
            canvasGroup.DOKill();
            canvasGroup.blocksRaycasts = true;
            canvasGroup.interactable = false;

            // CurrentLevel is read as LevelData, and the items are the objects its grid data
            // returns for OrderSystem's current level.
            var newlyUnlockedItems = (LevelSystem.Instance.CurrentLevel as LevelData).GridObjectsData.GetObjectDatasByLevel(OrderSystem.Instance.Level);
            
            int unlockedItemCount = newlyUnlockedItems.Count;
            
            levelUpRect.gameObject.SetActive(false);
            gridExpandPanelRect.gameObject.SetActive(false);
            newItemPanelRect.gameObject.SetActive(false);

            //Cap it to 4 if there are more than 4 items unlocked
            int attempt = 10;
            // Random.Range with int arguments excludes the upper bound, so the first pass already
            // gives 2, 3 or 4 and the loop ends; with 7 unlocked items, for example, between 2 and
            // 4 views are shown.
            while (unlockedItemCount > 4 && attempt > 0)
            {
                --attempt;
                unlockedItemCount = UnityEngine.Random.Range(2, 5);
            }

            // Resets every pooled view, including ones left visible by an earlier showing;
            // re-enabling a view later makes its OnEnable replay the pop-in and shine tweens.
            views.ForEach(delegate(UnlockedItemEntryView item)
            {
                item.transform.rotation = Quaternion.identity;
                item.SetActive(false);
            });
            
            // With nothing unlocked, only the plain level-up panel is shown and every item view
            // stays hidden.
            if (unlockedItemCount == 0)
            {
                levelUpRect.gameObject.SetActive(true);
                return;
            }
            
            newItemPanelRect.gameObject.SetActive(true);

            // Views are only added, never removed; the code below uses the first unlockedItemCount
            // of them.
            int viewInstantiateCount = unlockedItemCount - views.Count;
            if (viewInstantiateCount > 0)
            {
                CreateNewViews(viewInstantiateCount);
            }
            
            var randomOrderedItems = newlyUnlockedItems.Shuffled();
            
            var groupedItems = randomOrderedItems.Split(unlockedItemCount);

            List<Sprite> sprites = new List<Sprite>();
            // Each group that Split returns contributes the icon of its last item after the
            // shuffle, so a different icon can be chosen each time the window opens.
            groupedItems.ForEach(delegate(List<ObjectData> items)
            {
                sprites.Add(items.Last().Icon);
            });
            
            // Indexes sprites by view position, one view per group.
            views.Take(unlockedItemCount).ToList().ForEach(item => item.UpdateView(sprites[views.IndexOf(item)]));

            views.Take(unlockedItemCount).ToList().ForEach(item => item.SetActive(true));
        }

        protected override IEnumerator AppearProgress()
        {
            yield return null;
        }

        protected override void OnAppearingComplete()
        {
            canvasGroup.interactable = true;
        }

        protected override IEnumerator DisappearProgress()
        {
            // Fades to zero alpha over 0.2 s and polls once per frame until no tween remains on
            // the canvas group, then hides the blocker.
            canvasGroup.DOFade(0, 0.2f);

            while (DOTween.IsTweening(canvasGroup))
                yield return null;

            blockerImage.gameObject.SetActive(false);
        }

        protected override void OnDisappearingComplete()
        {
            // Runs after disappearance ends; listeners are added and removed through
            // RegisterCallback and UnregisterCallback.
            OnDisappearCompletedCallback?.Invoke(); 
        }

        public void _OnClicked()
        {
            Disappear(null, null, true);
        }

        public void UpdateView(List<ObjectData> newlyAddedItems)
        {
            
        }
        
        private void CreateNewViews(int viewInstantiateCount)
        {
            // Each clone takes the template's parent and scale and is moved to the first sibling
            // slot, so new views come before existing ones in the layout; views[0] must exist.
            for (int i = 0; i < viewInstantiateCount; i++)
            {
                UnlockedItemEntryView view = Instantiate(views[0], views[0].transform.parent);
                view.transform.localScale = views[0].transform.localScale;
                view.transform.SetAsFirstSibling();
                views.Add(view);
            }
        }

        public void RegisterCallback(Action action)
            => OnDisappearCompletedCallback += action;
        
        public void UnregisterCallback(Action action)
            => OnDisappearCompletedCallback -= action;
    }
}
