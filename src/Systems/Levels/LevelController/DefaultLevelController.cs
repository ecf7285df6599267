/*
 * Loads standard levels: it hands the LevelData to every ISpawnManager under this object and
 * removes their spawns on unload. The scene comes from the inspector field.
 */
using LanroTra.Systems.Scenes;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Managers;
using UnityEngine;
using System.Collections;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.LevelEnd;

namespace LanroTra.Systems.Levels.LevelController
{
    public partial class DefaultLevelController : BaseLevelController<LevelData>
    {
        private ISpawnManager<LevelData>[] _spawnControllers;
        /// <summary>
        /// Collected once from the children, inactive ones included, and cached for later loads.
        /// </summary>
        private ISpawnManager<LevelData>[] spawnControllers => _spawnControllers ??= GetComponentsInChildren<ISpawnManager<LevelData>>(true);
        
        protected override SceneReference sceneReference => _sceneReference;


        protected override void Initialize()
        {
            
        }


        #region Async Loaders

        public override IEnumerator LoadLevelAssetsAndConfiguration()
        {
            // Each manager spawns in turn within this frame; the yield then waits one frame.
            foreach (var item in spawnControllers)
                item.Spawn(currentLevel);

            yield return null;

        }

        public override IEnumerator UnLoadLevelAssetsAndConfiguration()
        {
            foreach (var item in spawnControllers)
                item.Despawn();
            
            yield return null;

        }

        #endregion

    }
}
