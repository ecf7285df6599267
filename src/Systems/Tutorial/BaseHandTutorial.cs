/*
 * Shows a pooled hand-pointer tutorial window. Once the window has appeared, the subclass's
 * PlayTutorialAnimation runs, and a subclass can pass its DOTween sequence to LoopWhileShown so
 * the animation repeats while the window stays visible. Any press hides the window, whether it is
 * a PointerDownEvent from the event bus or a press on the window itself. When hiding completes,
 * the looping tweens are killed and a completion flag is written to PlayerPrefs. Unloading the
 * level returns the instance to the Lean Pool, and OnSpawn and OnDespawn reset the scale and stop
 * transform tweens across reuse.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LanroTra.Systems.Input;
using LanroTra.Systems.Input.Events;
using UnityEngine.EventSystems;
using Lean.Pool;
using TMPro;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using Sirenix.OdinInspector;

namespace LanroTra.Systems.Tutorial
{
    public abstract class BaseHandTutorial : BaseWindow , IHandTutorial, IPoolable, IPointerDownHandler
    {
        [SerializeField] protected Image handImage;
        [SerializeField] protected RectTransform handRectTransform;
        [SerializeField] protected RectTransform textRectTransform;
        [SerializeField] protected TextMeshProUGUI text;
        /// <summary>
        /// Duration, delayBetweenLoops and ease are exposed read-only so subclasses and other code
        /// read the same inspector values; only delayBetweenLoops is used in this class, by
        /// LoopWhileShown.
        /// </summary>
        [SerializeField] protected float duration;
        [SerializeField] protected float delayBetweenLoops;
        [SerializeField] protected Ease ease;
        public float Duration => duration;
        public float DelayBetweenLoops => delayBetweenLoops;
        public Ease Ease => ease;

        /// <summary>
        /// These registrations are paired with the unregistrations in OnDestroy, not with
        /// OnDisable, so they last for the whole life of the object.
        /// </summary>
        protected override void Initialize()
        {
            EventManager.RegisterHandler<PointerDownEvent>(OnPointerDownEvent);
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.RegisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
            SetDefaults();
        }

        protected override void OnDestroy()
        {
            EventManager.UnregisterHandler<PointerDownEvent>(OnPointerDownEvent);
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
        }

        private void OnLevelUnloaded(LevelUnloadedEvent obj)
        {
            Dispose();
        }

        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            
        }

        protected virtual void SetDefaults()
        {
            transform.localScale = Vector3.one;
        }

        protected override void OnPreAppear()
        {
            transform.localScale = Vector3.one;
        }
        
        /// <summary>
        /// The event argument is never read, which lets OnPointerDown call this with null.
        /// </summary>
        private void OnPointerDownEvent(PointerDownEvent obj)
        {
            if (IsVisible)
            {
                Disappear();
            }
        }

        protected override void OnAppearingComplete()
        {
            PlayTutorialAnimation();
        }

        protected override void OnDisappearingComplete()
        {
            // Kills every tween whose id is this instance; the sequence passed to LoopWhileShown
            // carries that id, so its repeat stops here.
            DOTween.Kill(this);
            // The key is built from the GameObject name, so a GameObject named HandTutorial stores
            // IsTutorialCompleted_HandTutorial = 1.
            PlayerPrefs.SetInt($"IsTutorialCompleted_{this.gameObject.name}", 1);
        }
        
        // FOR SUBCLASSES

        protected abstract void PlayTutorialAnimation(bool isFirst = true);

        public void OnSpawn()
        {
            SetDefaults();
        }

        public void Dispose()
        {
            LeanPool.Despawn(this);
        }

        public void OnDespawn()
        {
            transform.DOKill();
        }


        /// <summary>
        /// After the animation, plays again following delayBetweenLoops while the hand is shown. The
        /// id lets DOTween.Kill(this) stop the loop when the hand hides.
        /// </summary>
        protected void LoopWhileShown(Sequence animation)
        {
            // Example: with delayBetweenLoops = 1, the sequence waits 1 s after its last step,
            // then PlayAnimation(false) adds its 0.5 s coroutine delay, so the next run starts 1.5
            // s after the previous one ended.
            animation.AppendInterval(delayBetweenLoops)
                .AppendCallback(() => { if (IsVisible) PlayAnimation(false); })
                .SetId(this);
        }

        public virtual void PlayAnimation(bool isFirst = true, bool delay = true)
        {
            StartCoroutine(PlayCoroutine(isFirst, delay ? 0.5f : 0f));
        }

        private IEnumerator PlayCoroutine(bool isFirst = true, float delayTime = 0f)
        {
            yield return new WaitForSeconds(delayTime);
            PlayTutorialAnimation(isFirst);
        }

        /// <summary>
        /// A press on the hand itself hides it as a press on the screen does.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            OnPointerDownEvent(null);
        }
    }
}
