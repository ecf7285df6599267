/*
 * Looks up an object's data by its string id in a serialized collection. When it returns false,
 * the upgrade code treats the id as unknown.
 */
using LanroTra.OrderLinker.Grids;
using UnityEngine;

namespace LanroTra.OrderLinker.Upgrade.Catalogs
{
    [CreateAssetMenu(fileName = "ObjectDataCatalog", menuName = "ScriptableObject/ObjectDataCatalog")]
    public class ObjectDataCatalog : ScriptableObject
    {
        [SerializeField] private ObjectDataDictionary objects;

        public bool TryGetObjectWithId(string objectId, out ObjectData objectData)
        {
            return objects.TryGetValue(objectId, out objectData);
        }
    }
}
