/*
 * Shows and hides the loading window and turns the progress of each subscribed subject into
 * loading-percentage events. Every AddEventData call adds one more handler, so passing the same
 * subject twice sends each value twice.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels.LevelSpawner;
using LanroTra.Systems.Windows.Loading.Subjects;
using LanroTra.UI.GameOpenLoadings;

namespace LanroTra.Systems.Windows.Loading
{
    /// <summary>
    /// Holds the loading window and feeds the start-up loading bar with each load's progress.
    /// </summary>
    public class LoadingSystem : BaseSystem<LoadingSystem>
    {
        public LoadingWindow LoadingWindow => LoadingWindow.Window;

        public void AddEventData(LoadingProgressSubject subject)
        {
            // Progress from 0 to 1 becomes a whole percentage, cut down rather than rounded: 0.456
            // sends 45.
            subject.OnProgress += progress => EventManager.Send(SetGameOpenLoadingPercentageEvent.Create((int)(progress * 100)));
        }

        public CompletedOperation<bool> AppearLoadingSystem()
        {
            LoadingWindow.SetActive();
            return new CompletedOperation<bool>(true);
        }

        public CompletedOperation<bool> DisappearLoadingSystem()
        {
            LoadingWindow.SetActive(false);
            return new CompletedOperation<bool>(true);
        }
    }
}
