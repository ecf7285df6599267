using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Input;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
    /// <summary>
    /// OnStateStart is not overridden here, so GamePausedStarted is not raised when this state
    /// starts.
    /// </summary>
    [CreateAssetMenu(fileName = "GamePausedState", menuName = "ScriptableObject/GameState/GamePausedState")]
    public class GamePausedState : BaseGameState
    {
        protected override void InvokeStateStartEvent()
        {
            EventManager.Send(GamePausedEvent.Create(this));
        }
    }
}
