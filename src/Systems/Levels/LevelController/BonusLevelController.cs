/*
 * Controller for bonus levels. It loads the scene set in the inspector, and its asset hooks spawn
 * nothing.
 */
using UnityEngine;
using System.Collections;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Scenes;

namespace LanroTra.Systems.Levels.LevelController
{
    public partial class BonusLevelController : BaseLevelController<BonusLevelData>
    {
        /// <summary>
        /// Returns the base field, set in the inspector.
        /// </summary>
        protected override SceneReference sceneReference => _sceneReference;

        protected override void Initialize()
        {

        }


        #region Async Loaders

        /// <summary>
        /// Waits one frame and spawns nothing, so the load coroutine goes on in the next frame.
        /// </summary>
        public override IEnumerator LoadLevelAssetsAndConfiguration()
        {
            yield return null;
        }


        public override IEnumerator UnLoadLevelAssetsAndConfiguration()
        {
            yield return null;
        }
        #endregion
    }
}
