/*
 * A level controller knows its scene and takes a level together with the previous controller. It
 * loads and unloads assets as coroutine steps.
 */
using System.Collections;
using LanroTra.Systems.Scenes;

namespace LanroTra.Systems.Levels
{
    public interface ILevelController
    {
        public SceneReference SceneReference { get; }

        public void LoadLevel(ILevel iLevel, ILevelController iPreviousLevelController);

        public IEnumerator LoadLevelAssetsAndConfiguration();

        public IEnumerator UnLoadLevelAssetsAndConfiguration();
    }
}
