namespace LanroTra.Systems.Scores
{
    /// <summary>
    /// Holds the final and best score that are persisted through ScoreSystem.
    /// </summary>
    public class SavedScores
    {
        public double FinalScore;
        public double BestScore;

        public void Add(double currentScore)
        {
            FinalScore = currentScore;

            if (currentScore > BestScore)
                BestScore = currentScore;
        }

        /// <summary>
        /// Clears the final score; the best score stays.
        /// </summary>
        public void Reset()
        {
            FinalScore = 0;
        }
    }
}
