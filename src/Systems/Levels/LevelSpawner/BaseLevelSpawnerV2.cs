/*
 * SpawnLevel clones the serialized prefab at once and wraps the clone as an already finished
 * operation, so WaitForCompletion returns it with no wait. Destroy removes whatever object it is
 * given.
 */
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelSpawner
{
    /// <summary>
    /// Spawns the level prefab.
    /// </summary>
    public class BaseLevelSpawnerV2 : BaseSystem<BaseLevelSpawnerV2>
    {
        [SerializeField] private Level level;

        public CompletedOperation<Level> SpawnLevel() => new CompletedOperation<Level>(Instantiate(level));

        public void Destroy(GameObject levelObject) => Object.Destroy(levelObject);
    }
}
