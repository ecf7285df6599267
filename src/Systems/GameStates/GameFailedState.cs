/*
 * State asset for a failed game: starting it marks it active and then sends a GameFailedEvent
 * carrying this state, while stopping only clears the active flag.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// Raises GameFailedEvent on entry.
    /// </summary>
    [CreateAssetMenu(fileName = "GameFailedState", menuName = "ScriptableObject/GameState/GameFailedState")]
    public class GameFailedState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(GameFailedEvent.Create(this));
        }

        protected override void OnStateStart()
        {
            // Runs before the send so handlers already see IsStateActive as true.
            base.OnStateStart();
            InvokeStateStartEvent();
        }

        protected override void OnStateStop()
        {
            base.OnStateStop();
        }
    }
}
