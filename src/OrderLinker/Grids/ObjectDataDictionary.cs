/*
 * A serializable dictionary from string keys to ObjectData values that adds no members of its own.
 */
using System;
using LanroTra.Utility.HelperClasses;

namespace LanroTra.OrderLinker.Grids
{
    [Serializable]
    public class ObjectDataDictionary : SerializableDictionary<string, ObjectData>
    {
    }
}
