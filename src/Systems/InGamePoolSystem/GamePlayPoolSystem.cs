/*
 * Registry of enabled pool controllers keyed by their runtime type, used to fetch one controller
 * by type or to despawn everything they track.
 */
using System.Collections.Generic;

namespace LanroTra.Systems.InGamePoolSystem
{
    public class GamePlayPoolSystem : BaseSystem<GamePlayPoolSystem>
    {
        private Dictionary<object, IDespawnablePoolController> poolSystemDictionary;

        public void AddToPool(IDespawnablePoolController poolManagerInstance)
        {
            poolSystemDictionary = poolSystemDictionary == null
                ? new Dictionary<object, IDespawnablePoolController>()
                : poolSystemDictionary;

            // Dictionary.Add throws if a controller of the same type is already registered, so
            // only one enabled controller per concrete type fits.
            poolSystemDictionary.Add(poolManagerInstance.GetType(), poolManagerInstance);
        }

        public T GetPoolManager<T>()
        {
            // Lookup uses the exact type: GetPoolManager<GridObjectPoolController> finds that
            // controller, while asking for its base class returns null.
            poolSystemDictionary.TryGetValue(typeof(T), out IDespawnablePoolController poolController);

            return (T)poolController;
        }

        public void RemoveFromPool(object poolManagerInstance)
        {
            poolSystemDictionary.Remove(poolManagerInstance.GetType());
        }

        public void DespawnAll()
        {
            foreach (KeyValuePair<object, IDespawnablePoolController> keyValuePair in poolSystemDictionary)
            {
                keyValuePair.Value.DespawnAll();
            }
        }
    }
}
