/*
 * Keeps the running score and its previous value, records each result in a SavedScores holding the
 * final and best scores, and announces changes through EventManager. Reset zeroes the live values
 * and the final score but keeps the best.
 */
using UnityEngine;
using UnityEngine.UI;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Save;
using LanroTra.Systems.Scores.Events;

namespace LanroTra.Systems.Scores
{
    [DisallowMultipleComponent]
    public class ScoreSystem : BaseSystem<ScoreSystem>
    {
        private double currentScore;
        private double previousScore;
        
        [SavedAs("Galnono.Score.Scores")]
        private SavedScores savedScores = new SavedScores();
        
        public double CurrentScore
        {
            get => currentScore;
            set => currentScore = value;
        }

        public double PreviousScore
        {
            get => previousScore;
            private set => previousScore = value;
        }

        /// <summary>
        /// True while the current score is the best score.
        /// </summary>
        public bool HasNewBestScore => CurrentScore > 0 && CurrentScore >= savedScores.BestScore;
        public void Reset()
        {
            CurrentScore = 0;
            PreviousScore = 0;
            savedScores.Reset();

            EventManager.Send(ScoreResetEvent.Create());
        }

        public void Add(int amount)
        {
            PreviousScore = CurrentScore;
            CurrentScore += amount;

            // Read before savedScores.Add, which overwrites the best; the check below compares
            // against this earlier value.
            double bestScore = savedScores.BestScore;
            savedScores.Add(CurrentScore);

            var scores = new Scores(CurrentScore, PreviousScore, savedScores.FinalScore, savedScores.BestScore);
            EventManager.Send(ScoreAddedEvent.Create(scores));

            // The check is strictly greater: with best 10, current 8 and amount 5, the best
            // becomes 13 and both events fire, while a score equal to the best fires only
            // ScoreAddedEvent.
            if (savedScores.BestScore > bestScore)
                EventManager.Send(ScoreNewBestEvent.Create(scores));
        }
    }
}
