/*
 * The constructor sets get-only properties once. Values keeps the dictionary reference it was
 * given, not a copy, and SaveService passes Name and Values on to SaveSystem.SetDefault.
 */
using System.Collections.Generic;
using LanroTra.Systems.Save.Strategy;

namespace LanroTra.Systems.Save
{
    public class SaveableData<TKey>
    {
        public string Name { get; }

        public Dictionary<string, object> Values { get; }

        public SaveLoadStrategy Strategy { get; }

        public SaveableData(string name, Dictionary<string, object> values, SaveLoadStrategy strategy)
        {
            Name = name;
            Values = values;
            Strategy = strategy;
        }
    }
}
