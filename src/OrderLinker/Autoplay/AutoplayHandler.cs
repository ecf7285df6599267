/*
 * Plays order-completing moves for the player while autoplay is on. Button events either start the
 * EnableAutoPlay coroutine or clear its flag, and the end of gameplay also clears it. Each pass
 * asks GridManager for a move list, blocks player input, animates a hand over each grid object and
 * clicks it through InputHandler. It then waits and sends an AutoplayMoveEvent.
 */
using System;
using System.Collections;
using DG.Tweening;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Analytics;
using LanroTra.OrderLinker.Analytics.Events;
using LanroTra.OrderLinker.Inputs;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels;
using UnityEngine;

namespace LanroTra.OrderLinker.Autoplay
{
    public class AutoplayHandler : MonoBehaviour
    {
        [SerializeField] private AutoplaySettings autoplaySettings;
        private GridManager _gridManager;
        [SerializeField] private GameObject hand;
        private bool isAutoPlayActive = false;

        private Sequence autoplaySequence;
        
        /// <summary>
        /// Reads GridManager.Instance on every access instead of using the _gridManager field.
        /// </summary>
        private GridManager gridManager
        {
            get
            {
               return GridManager.Instance;
            }
        }

        private void Awake()
        {
        }

        /// <summary>
        /// Handlers are registered on enable and removed on disable, so a disabled handler receives
        /// no button or gameplay-end events.
        /// </summary>
        private void OnEnable()
        {
            RegisterEvents();
        }

        private void OnDisable()
        {
            UnregisterEvents();
        }

        private void RegisterEvents()
        {
            EventManager.RegisterHandler<AutoplayButtonSwitchEvent>(OnAutoplayButtonSwitchEvent);
            EventManager.RegisterHandler<GamePlayingEndEvent>(OnGameplayingEnd);
        }

        private void UnregisterEvents()
        {
            EventManager.UnregisterHandler<AutoplayButtonSwitchEvent>(OnAutoplayButtonSwitchEvent);
            EventManager.UnregisterHandler<GamePlayingEndEvent>(OnGameplayingEnd);
        }

        private void OnGameplayingEnd(GamePlayingEndEvent data)
        {
            DisableAutoPlay();
        }

        private void OnAutoplayButtonSwitchEvent(AutoplayButtonSwitchEvent e)
        {
            if (e.isActive)
            {
                StartCoroutine(EnableAutoPlay());
            }
            else
            {
                DisableAutoPlay();
            }
        }
        
        
        /// <summary>
        /// Sends the AUTOPLAY_USE analytics event with the current level number once per start,
        /// then loops until isAutoPlayActive is cleared.
        /// </summary>
        public IEnumerator EnableAutoPlay()
        {
            isAutoPlayActive = true;
            AutoplayStatusChangedEvent.Create(true);
             
            AnalyticsEvent analyticsEvent = AnalyticsEvent.Create(AnalyticsEvents.AUTOPLAY_USE,
                (EventParams.Create()
                .Add(AnalyticsCommonParams.LEVEL_NUMBER, LevelSystem.Instance.CurrentLevelNumber)
            ));
            analyticsEvent.SendPublisherEvent();
            
            // Clearing the flag does not interrupt a pass. A running sequence completes and input
            // is re-allowed, and after the 0.2 s wait one more AutoplayMoveEvent is sent before
            // the flag is checked again.
            while (isAutoPlayActive)
            {
                if (gridManager.IsOrderCompletePossible())
                {
                    var moveList = gridManager.GetOrderCompleteMoveList();
                    if (moveList.Count != 0)
                    {
                        // Player input stays blocked for the whole sequence so real taps cannot
                        // mix with the simulated clicks.
                        InputHandler.Instance.StopInput();


                        autoplaySequence = DOTween.Sequence();
                        // Each foreach iteration gets its own gridObject, so every callback
                        // targets its own object. For a two-object list the sequence is: place
                        // hand, scale down, scale up, click, then the same four steps for the
                        // second object.
                        foreach (GridObject gridObject in moveList)
                        {
                            autoplaySequence.AppendCallback(() =>
                            {
                                hand.transform.position = gridObject.transform.position;
                            });
                            // Each tap grows the hand for handMoveDownDuration and shrinks it back
                            // for handMoveUpDuration, e.g. 0.2 s each.
                            autoplaySequence.Append(
                                hand.transform.DOScale(autoplaySettings.handMoveDownScale, autoplaySettings.handMoveDownDuration));
                            autoplaySequence.Append(
                                hand.transform.DOScale(autoplaySettings.normalScale, autoplaySettings.handMoveUpDuration));
                            autoplaySequence.AppendCallback(() =>
                            {
                                InputHandler.Instance.Clicked(gridObject);
                            });

                        }

                        yield return autoplaySequence.WaitForCompletion();
                        InputHandler.Instance.AllowInput();
                    }
                }

                // This wait uses real time, so it lasts 0.2 s regardless of Time.timeScale. It
                // also runs when no move was possible, which makes the loop poll.
                yield return new WaitForSecondsRealtime(.2f);
                EventManager.Send(new AutoplayMoveEvent());
            }
        }
        
        /// <summary>
        /// Only clears the flag and broadcasts the new status; the running coroutine stops when it
        /// next checks the flag.
        /// </summary>
        public void DisableAutoPlay()
        {
            isAutoPlayActive = false;
            AutoplayStatusChangedEvent.Create(false);
        }
        
        
        private void KillAutoplaySequence()
        {
            if (autoplaySequence != null)
            {
                autoplaySequence.Kill();
            }
        }

        private bool ShouldStopAutoplay()
        {
            
            return false;
        }
    }
}
