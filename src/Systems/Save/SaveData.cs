using System;
using System.Collections.Generic;
using Sirenix.Serialization;

namespace LanroTra.Systems.Save
{
    /// <summary>
    /// The saved values by key. The dictionary is public, so the serializer writes it.
    /// </summary>
    [Serializable]
    public class SaveData
    {
        public Dictionary<string, object> Values = new Dictionary<string, object>();

        public bool HasKey(string key) => Values.ContainsKey(key);

        public void Set<T>(string key, T value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// A missing key gives defaultValue. A value read back from disk may come as another type
        /// (a whole number as Int64, an enum as a number, a list or a record as JSON); it is
        /// serialized again and read as T, and kept as T.
        /// </summary>
        public T Get<T>(string key, T defaultValue = default)
        {
            if (Values.TryGetValue(key, out var value) == false)
                return defaultValue;

            if (value is T typedValue)
                return typedValue;

            if (value == null)
                return default;

            var converted = SerializationUtility.DeserializeValue<T>(SerializationUtility.SerializeValue(value, DataFormat.Binary), DataFormat.Binary);
            Values[key] = converted;
            return converted;
        }
    }
}
