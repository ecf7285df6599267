/*
 * Event that carries a won game state; Create gets an instance through the base Get and assigns
 * the state to it.
 */
using LanroTra.Systems.EventSystem;
namespace LanroTra.Systems.GameStates.Events
{
	public class GameWonEvent : CustomEvent
	{
		public GameWonState GameState { get; private set; }
		public static GameWonEvent Create(GameWonState gameState)
		{
			GameWonEvent gameWonEvent = Get<GameWonEvent>();
			gameWonEvent.GameState = gameState;
			return gameWonEvent;
		}
	}
}
