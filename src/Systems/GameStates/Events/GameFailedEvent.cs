/*
 * Event that carries a failed game state; Create gets an instance from the base Get, stores the
 * state on it and returns it.
 */
using LanroTra.Systems.EventSystem;
namespace LanroTra.Systems.GameStates.Events
{
	public class GameFailedEvent : CustomEvent
	{
		public GameFailedState GameState { get; private set; }
		public static GameFailedEvent Create(GameFailedState gameState)
		{
			GameFailedEvent gameFailedEvent = Get<GameFailedEvent>();
			gameFailedEvent.GameState = gameState;
			return gameFailedEvent;
		}
	}
}
