/*
 * Carries a Scores snapshot for listeners after a score is added; Create fetches an instance
 * through Get and fills it before returning.
 */
using DG.Tweening;
using LanroTra.Systems.EventSystem;
using UnityEngine.Events;

namespace LanroTra.Systems.Scores.Events
{
    public class ScoreAddedEvent : CustomEvent
    {
        private Scores scores;
        public Scores Scores { get => scores; private set => scores = value; }

        public static ScoreAddedEvent Create(Scores scores)
        {
            var e = Get<ScoreAddedEvent>();
            e.Scores = scores;
            return e;
        }
    }
}
