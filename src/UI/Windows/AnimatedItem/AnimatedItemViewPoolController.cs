/*
 * Spawns AnimatedItemView copies from LeanPool at a given position; AnimatedItemWindow returns
 * them with LeanPool.Despawn when their animation ends.
 */
using UnityEngine;
using Lean.Pool;
using LanroTra.Systems.InGamePoolSystem;

namespace LanroTra.UI.Windows.AnimatedItem
{
    public class AnimatedItemViewPoolController : BaseInGamePoolController<AnimatedItemView>
    {
        [SerializeField] AnimatedItemView prefab;

        public AnimatedItemView Get(Vector3 position)
        {
            // Each spawn is parented to this transform and has its rotation reset to identity.
            GameObject gameObject = LeanPool.Spawn(prefab.gameObject, position, Quaternion.identity, transform);
            return gameObject.GetComponent<AnimatedItemView>();
        }
    }
}
