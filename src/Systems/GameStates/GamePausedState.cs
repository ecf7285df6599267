/*
 * State asset for pause: starting it sets the active flag and then sends a GamePausedEvent that
 * carries this state; with no stop override, StopState just clears the flag through the base.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Input;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// Raises GamePausedEvent as soon as the state starts.
    /// </summary>
    [CreateAssetMenu(fileName = "GamePausedState", menuName = "ScriptableObject/GameState/GamePausedState")]
    public class GamePausedState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(GamePausedEvent.Create(this));
        }

        protected override void OnStateStart()
        {
            base.OnStateStart();
            InvokeStateStartEvent();
        }
    }
}
