/*
 * Carries the Scores snapshot sent when an addition raises the best score; Create obtains an
 * instance through Get and sets it.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Scores.Events
{
    public class ScoreNewBestEvent : CustomEvent
    {
        private Scores scores;
        public Scores Scores { get => scores; private set => scores = value; }

        public static ScoreNewBestEvent Create(Scores scores)
        {
            var e = Get<ScoreNewBestEvent>();
            e.Scores = scores;
            return e;
        }
    }
}
