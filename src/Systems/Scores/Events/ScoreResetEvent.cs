/*
 * Signals a score reset and carries no data beyond its type.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Scores.Events
{
    public class ScoreResetEvent : CustomEvent
    {
        public static ScoreResetEvent Create()
        {
            return Get<ScoreResetEvent>();
        }
    }
}
