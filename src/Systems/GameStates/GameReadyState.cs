/*
 * State asset for the ready phase, which does not send its event straight away: starting it sets
 * the flag, runs its Start coroutine on GameStateSystem, and schedules GameReadyEvent through an
 * MEC coroutine.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine;
using MEC;
using System.Collections.Generic;

namespace LanroTra.Systems.GameStates
{
    [CreateAssetMenu(fileName = "GameReadyState", menuName = "ScriptableObject/GameState/GameReadyState", order = 0)]
    public partial class GameReadyState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(GameReadyEvent.Create(this));
        }

        protected override void OnStateStart()
        {
            base.OnStateStart();
            // An asset gets no Start message, so its Start runs on the state system.
            GameStateSystem.Instance.StartCoroutine(Start());
            Timing.RunCoroutine(DelayedStart());
        }

        IEnumerator<float> DelayedStart()
        {
            // A 0.05 second MEC wait, so the GameReadyEvent goes out only after OnStateStart has
            // returned.
            yield return Timing.WaitForSeconds(0.05f);
            InvokeStateStartEvent();
        }

        protected override void OnStateStop()
        {
            base.OnStateStop();
        }
    }
}
