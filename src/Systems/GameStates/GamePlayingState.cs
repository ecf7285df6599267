/*
 * State asset for active play: on start it sets the flag and sends a GamePlayingEvent holding this
 * state, and on stop it clears the flag and sends an empty GamePlayingEndEvent.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// Raises GamePlayingEvent as soon as the state starts.
    /// </summary>
    [CreateAssetMenu(fileName = "GamePlayingState", menuName = "ScriptableObject/GameState/GamePlayingState", order = 1)]
    public class GamePlayingState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(GamePlayingEvent.Create(this));
        }

        protected override void OnStateStart()
        {
            base.OnStateStart();
            InvokeStateStartEvent();
        }

        protected override void OnStateStop()
        {
            base.OnStateStop();
            // Sent after the base clears the flag, so handlers see IsStateActive false.
            EventManager.Send(GamePlayingEndEvent.Create());
        }
    }
}
