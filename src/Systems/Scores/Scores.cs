/*
 * Immutable snapshot of the four score values sent with score events; as a struct it is copied, so
 * later changes in ScoreSystem leave an already sent snapshot unchanged.
 */
namespace LanroTra.Systems.Scores
{
    public struct Scores
    {
        private double currentScore;
        private double previousScore;
        private double finalScore;
        private double bestScore;
        
        public double CurrentScore => currentScore;
        public double PreviousScore => previousScore;
        public double FinalScore => finalScore;
        public double BestScore => bestScore;

        public Scores(double currentScore, double previousScore, double finalScore, double bestScore)
        {
            this.currentScore = currentScore;
            this.previousScore = previousScore;
            this.finalScore = finalScore;
            this.bestScore = bestScore;
        }
    }
}
