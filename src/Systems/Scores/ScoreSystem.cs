using UnityEngine;
using UnityEngine.UI;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Save;

namespace LanroTra.Systems.Scores
{
    [DisallowMultipleComponent]
    public class ScoreSystem : BaseSystem<ScoreSystem>
    {
        private double currentScore;
        private double previousScore;
        
        [SavedAs("Galnono.Score.Scores")]
        private SavedScores savedScores;
        
        public double CurrentScore
        {
            get => default(double);
            set { }
        }

        public double PreviousScore
        {
            get => default(double);
            // The setter is private, so only ScoreSystem changes the previous score.
            private set { }
        }

        public bool HasNewBestScore => default(bool);
        public void Reset()
        {
        }

        /// <summary>
        /// Takes an int amount even though the scores are stored as double.
        /// </summary>
        public void Add(int amount)
        {
        }
    }
}
