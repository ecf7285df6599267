/*
 * Event that carries a paused game state; Create gets an instance through the base Get, stores the
 * state on it and returns it.
 */
using LanroTra.Systems.EventSystem;
namespace LanroTra.Systems.GameStates.Events
{
	public class GamePausedEvent : CustomEvent
	{
		public GamePausedState GameState { get; private set; }
		public static GamePausedEvent Create(GamePausedState gameState)
		{
			GamePausedEvent gamePausedEvent = Get<GamePausedEvent>();
			gamePausedEvent.GameState = gameState;
			return gamePausedEvent;
		}
	}
}
