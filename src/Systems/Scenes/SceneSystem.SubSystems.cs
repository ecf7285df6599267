/*
 * Declares a sub-system that, in Awake, starts the scene bundle service's LoadBundle coroutine on
 * itself at execution order -999, ahead of default-ordered components. It also declares an empty
 * scene initialization system limited to one per object.
 */
using DG.Tweening;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.LevelSpawner;
using LanroTra.Systems.Scenes.Bundles;
using LanroTra.Systems.Windows.Loading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes
{
    public partial class SceneSystem : BaseSystem<SceneSystem>, ISceneSystem, ILoadingApperable
    {
        [DefaultExecutionOrder(-999)]
        private class SceneLoadingSubSystem : BaseSubSystem<SceneSystem>
        {
            private void Awake()
            {
                var bundleService = SceneBundleService.Instance;
                StartCoroutine(bundleService.LoadBundle());
            }
        }
    }

    [DisallowMultipleComponent]
    public class SceneInitializeSystem : BaseSystem<SceneSystem>
    {
    }
}
