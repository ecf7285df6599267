/*
 * Won state that empties the base start-event hook and, on start, sends the generic start event
 * followed by a GameWonEvent carrying itself; on stop it sends only the stop event.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using UnityEngine;

namespace LanroTra.Systems.GameStates
{
	[CreateAssetMenu(fileName = "GameWonState", menuName = "ScriptableObject/GameState/GameWonState")]
	public class GameWonState : BaseGameState
	{
		protected override void InvokeStateStartEvent()
		{
		}

		protected override void OnStateStart()
		{
			GameWonEvent wonEvent = GameWonEvent.Create(this);
			EventManager.Send(stateStartEvent);
			EventManager.Send(wonEvent);
		}
		
		protected override void OnStateStop()
		{
			EventManager.Send(stateStopEvent);
		}
	}
}
