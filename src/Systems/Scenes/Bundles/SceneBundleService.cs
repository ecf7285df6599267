using System.Collections;

namespace LanroTra.Systems.Scenes.Bundles
{
    /// <summary>
    /// There is no bundle data, so loading ends at once.
    /// </summary>
    public class SceneBundleService : BaseSystem<SceneBundleService>
    {
        public IEnumerator LoadBundle()
        {
            yield break;
        }
    }
}
