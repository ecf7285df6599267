using System;

namespace LanroTra.Systems.Windows.Loading.Subjects
{
    /// <summary>
    /// Hands each loading progress value (0 to 1) on to its listeners.
    /// </summary>
    public class LoadingProgressSubject
    {
        public event Action<float> OnProgress;

        public void Execute(float progress)
        {
            OnProgress?.Invoke(progress);
        }
    }
}
