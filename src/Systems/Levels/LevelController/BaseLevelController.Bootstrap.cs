/*
 * Scans the root objects of every loaded scene for a T, waits until the first one found is
 * initialized, then plays the loading system's disappear tween and spawns a level. A spawned level
 * that needs no asset loading gets OnSkipAssetLoad, is destroyed after the appear tween and is
 * replaced by a second spawn. Bootstrap runs this scan only while its own T is uninitialized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.Levels.LevelSpawner;
using LanroTra.Systems.Windows.Loading;
using LanroTra.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = LanroTra.Utils.Debug;


namespace LanroTra.Systems.Levels.LevelController
{
    public partial class BaseLevelController<T> : MonoBehaviour, ILevelController, ILoadingApperable where T : ILevel
    {
        private IEnumerator InitializeLevels()
        {
            yield return null;
            
            Debug.Log("<color=orange>[START]</color> Initializing LevelController", parent: LogName.APP);
            
            var existingLevels = new List<T>();
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                var scene = SceneManager.GetSceneAt(i);

                if (scene.isLoaded)
                {
                    foreach (var rootObject in SceneManager.GetSceneAt(i).GetRootGameObjects())
                    {
                        // Only root objects are checked, not their children; the Contains test
                        // stops one component being listed twice.
                        if (rootObject.TryGetComponent<T>(out var level) && !existingLevels.Contains(level))
                        {
                            existingLevels.Add(level);
                        }
                    }
                }
            }
            
            // With no level found the coroutine stops before any spawn, and Bootstrap still calls
            // AppearLoadingSystem.
            if (existingLevels.Count <= 0)
            {
                Debug.Log("[END] Initializing LevelController... There's no level", parent: LogName.APP);
                yield break;
            }
            
            // Only the first level found is awaited; if it never becomes initialized this wait
            // never ends.
            yield return new WaitUntil(() => existingLevels[0].IsInitialized);

            Debug.Log("[START] Loading and spawning level...", parent: LogName.APP);
            
            var loadingSystem = LoadingSystem.Instance;
            var levelSpawnerSystem = BaseLevelSpawnerV2.Instance;
            
            yield return loadingSystem.DisappearLoadingSystem().WaitForCompletion();
            var spawnLevel = levelSpawnerSystem.SpawnLevel().WaitForCompletion();
            yield return spawnLevel;

            if (!spawnLevel.NeedsToLoadAssets())
            {
                yield return loadingSystem.AppearLoadingSystem().WaitForCompletion();

                spawnLevel.OnSkipAssetLoad();
                
                levelSpawnerSystem.Destroy(spawnLevel.gameObject);
                
                yield return levelSpawnerSystem.SpawnLevel().WaitForCompletion();
            }
            
            Debug.Log("[END] Loading and spawning level", parent: LogName.APP);
            
            Debug.Log("[END] Initializing LevelController", parent: LogName.APP);
        }

        public IEnumerator Bootstrap()
        {
            if (!GetComponent<T>().IsInitialized)
                yield return InitializeLevels();
            
            // The returned tween is not awaited, so Bootstrap ends while it may still be playing.
            LoadingSystem.Instance.AppearLoadingSystem();
        }
    }
}
