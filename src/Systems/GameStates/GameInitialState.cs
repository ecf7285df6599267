/*
 * State asset for the initial phase: on start it marks itself active, then sends a
 * GameInitialEvent holding this state through EventManager; on stop it only clears the flag.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// Raises GameInitialEvent on entry.
    /// </summary>
    [CreateAssetMenu(fileName = "GameInitialState", menuName = "ScriptableObject/GameState/GameInitialState")]
    public class GameInitialState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(GameInitialEvent.Create(this));
        }

        protected override void OnStateStart()
        {
            // Flag first, so EventManager handlers already see IsStateActive true.
            base.OnStateStart();
            InvokeStateStartEvent();
        }

        protected override void OnStateStop()
        {
            base.OnStateStop();
        }
    }
}
