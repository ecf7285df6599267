/*
 * Spawns copies of a win particle prefab at a given pose and, on DeInitialize, stops and despawns
 * every copy it still tracks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.InGamePoolSystem
{
    public class WinFXPoolController : BaseInGamePoolController<ParticleSystem>
    {
        [SerializeField] private ParticleSystem winFXPrefab;

        public ParticleSystem SetWinFx(Vector3 position, Quaternion rotation)
        {
            return Spawn(winFXPrefab, position, rotation);
        }

        public override void Initialize()
        {
            // Acts on the prefab reference itself, not on spawned copies.
            winFXPrefab.Stop();
        }

        public override void DeInitialize()
        {
            new List<ParticleSystem>(spawnedObjects).ForEach(fx =>
            {
                fx.Stop();
                Despawn(fx);
            });
        }
    }
}
