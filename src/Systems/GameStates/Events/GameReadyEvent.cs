/*
 * Event that carries the ready game state; Create gets an instance from the base Get, stores the
 * state on it and returns it.
 */
using LanroTra.Systems.EventSystem;
namespace LanroTra.Systems.GameStates.Events
{
	public class GameReadyEvent : CustomEvent
	{
		public GameReadyState GameReadyState { get; private set; }
		
		public static GameReadyEvent Create(GameReadyState gameReadyState)
		{
			GameReadyEvent gameReadyEvent = Get<GameReadyEvent>();
			gameReadyEvent.GameReadyState = gameReadyState;
			return gameReadyEvent;
		}
	}
}
