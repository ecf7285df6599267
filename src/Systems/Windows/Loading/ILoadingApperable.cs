/*
 * Coroutines that show and hide a given loading window for a loading type.
 */
using System.Collections;

namespace LanroTra.Systems.Windows.Loading
{
    public interface ILoadingApperable
    {
        public IEnumerator AppearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType);
        public IEnumerator DisappearLoadingWindow(LoadingWindow loadingWindow, LoadingType loadingType);
    }
}
