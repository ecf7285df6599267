/*
 * Event that carries the initial game state; Create gets an instance from the base class's Get,
 * sets that state on it and returns it to the caller.
 */
using LanroTra.Systems.EventSystem;
namespace LanroTra.Systems.GameStates.Events
{
	public class GameInitialEvent : CustomEvent
	{
		public GameInitialState GameInitialState { get; private set; }
		public static GameInitialEvent Create(GameInitialState gameInitialState)
		{
			GameInitialEvent gameInitialEvent = Get<GameInitialEvent>();
			gameInitialEvent.GameInitialState = gameInitialState;
			return gameInitialEvent;
		}
	}
}
