/*
 * Event that announces the playing state; Create gets an instance through the CustomEvent base's
 * Get, assigns the given playing state to it and returns it, ready to be sent.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.GameStates.Events
{
    public class GamePlayingEvent : CustomEvent
    {
        public GamePlayingState GamePlayingState { get; private set; }
        public static GamePlayingEvent Create(GamePlayingState gamePlayingState)
        {
            GamePlayingEvent gamePlayingEvent = Get<GamePlayingEvent>();
            gamePlayingEvent.GamePlayingState = gamePlayingState;
            return gamePlayingEvent;
        }
    }
}
