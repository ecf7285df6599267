using UnityEngine;
using LanroTra.OrderLinker.Grids;

namespace LanroTra.Systems.InGamePoolSystem
{
    public class GridObjectPoolController : BaseInGamePoolController<GridObject>
    {
        [SerializeField] GridObject gridObjectPrefab;

        public GridObject GetGridObject(Vector3 position)
        {
            // Parented under this controller so board pieces gather in one place in the hierarchy.
            GridObject spawnedObject = Spawn(gridObjectPrefab, position, Quaternion.identity);

            spawnedObject.transform.SetParent(transform);
            return spawnedObject;
        }

        /// <summary>
        /// Unparents and deactivates without calling LeanPool.Despawn, so the object is not
        /// returned to LeanPool.
        /// </summary>
        public override void Despawn(GridObject prefab)
        {
            prefab.transform.SetParent(null);
            spawnedObjects.Remove(prefab);
            prefab.gameObject.SetActive(false);
        }
    }
}
