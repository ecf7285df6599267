using LanroTra.Assets.Managers;
using LanroTra.Systems.Assets;
using UnityEngine;
using System.Collections;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Scenes;
using LanroTra.OrderLinker.Gates;

namespace LanroTra.Systems.Levels.LevelController
{
    /// <summary>
    /// Controller for bonus levels; loading and unloading its assets do nothing beyond yielding one
    /// frame.
    /// </summary>
    public class BonusLevelController : BaseLevelController<BonusLevelData>
    {
        /// <summary>
        /// Returns the readonly base field, which is never assigned in the code here.
        /// </summary>
        protected override SceneReference sceneReference => _sceneReference;

        protected override void Initialize()
        {

        }


        #region Async Loaders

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
