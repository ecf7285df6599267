/*
 * Before Unity saves it, the dictionary's entries are copied into two serialized lists paired by
 * index. After loading, the dictionary is rebuilt from those lists, so the lists only hold the
 * entries around those callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Utility.HelperClasses
{
    /// <summary>
    /// A Dictionary that an asset can fill: stored as parallel key and value lists.
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
    {
        [SerializeField] private List<TKey> keys = new List<TKey>();
        [SerializeField] private List<TValue> values = new List<TValue>();

        public void OnBeforeSerialize()
        {
            keys.Clear();
            values.Clear();
            foreach (var pair in this)
            {
                keys.Add(pair.Key);
                values.Add(pair.Value);
            }
        }

        public void OnAfterDeserialize()
        {
            Clear();
            for (int i = 0; i < keys.Count; i++)
            {
                // Indexer assignment, not Add, so a repeated key keeps its last value instead of
                // throwing.
                this[keys[i]] = values[i];
            }
        }
    }
}
