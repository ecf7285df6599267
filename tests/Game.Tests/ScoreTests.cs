/*
 * Checks how the score system tracks current, previous and best scores, and which events it sends.
 * Handlers registered on the event manager collect each event's Scores payload in order, so
 * added[n] is the payload of the n-th Add since the start. After a restart, one more Add shows
 * that the best score was saved.
 */
using System.Collections.Generic;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Scores;
using LanroTra.Systems.Scores.Events;
using Xunit;

namespace Game.Tests
{
    public class ScoreTests
    {
        [Fact]
        public void AddKeepsPreviousAndBestResetKeepsTheBestAndTheBestSurvivesARestart()
        {
            TestGame.Start();
            var added = new List<Scores>();
            var newBest = new List<Scores>();
            int resets = 0;
            EventManager.RegisterHandler<ScoreAddedEvent>(e => added.Add(e.Scores));
            EventManager.RegisterHandler<ScoreNewBestEvent>(e => newBest.Add(e.Scores));
            EventManager.RegisterHandler<ScoreResetEvent>(e => resets++);
            var scores = ScoreSystem.Instance;

            scores.Add(10);
            // After 10 and then 5: current is 15, previous is 10 (the value before the last Add),
            // and best is 15. Both Adds set a new best, so two best events are sent.
            scores.Add(5);
            Assert.Equal(15, scores.CurrentScore);
            Assert.Equal(10, scores.PreviousScore);
            Assert.True(scores.HasNewBestScore);
            Assert.Equal((15d, 10d, 15d, 15d), (added[1].CurrentScore, added[1].PreviousScore, added[1].FinalScore, added[1].BestScore));
            Assert.Equal(2, newBest.Count);

            // Reset zeroes current and previous but keeps the best at 15, so the next Add of 3
            // gives final 3 and no new best event.
            scores.Reset();
            Assert.Equal((0d, 0d, 1), (scores.CurrentScore, scores.PreviousScore, resets));
            scores.Add(3);
            Assert.False(scores.HasNewBestScore);
            Assert.Equal((3d, 15d), (added[2].FinalScore, added[2].BestScore));
            Assert.Equal(2, newBest.Count);

            // added[3] comes from the restarted instance's Add(1); its BestScore of 15 shows the
            // best came back from the save.
            TestGame.Restart();
            ScoreSystem.Instance.Add(1);
            Assert.Equal(15, added[3].BestScore);
        }
    }
}
