/*
 * A component stub that always reports it needs asset loading; skipping that load does nothing.
 */
using UnityEngine;

namespace LanroTra.Systems.Levels.LevelSpawner
{
    public class Level : MonoBehaviour
    {
        public bool NeedsToLoadAssets() => true;

        public void OnSkipAssetLoad() { }
    }
}
