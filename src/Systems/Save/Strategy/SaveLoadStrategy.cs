/*
 * Four classes that each keep a save key given to the constructor; the three subclasses add
 * nothing and pass the key straight to the base, so they differ only in type.
 */
namespace LanroTra.Systems.Save.Strategy
{
    public class SaveLoadStrategy
    {
        public string SaveKey { get; }

        public SaveLoadStrategy(string saveKey)
        {
            SaveKey = saveKey;
        }
    }

    public class SharedDataSaveLoadStrategy : SaveLoadStrategy
    {
        public SharedDataSaveLoadStrategy(string saveKey) : base(saveKey) {}
    }

    public class CharacterSaveLoadStrategy : SaveLoadStrategy
    {
        public CharacterSaveLoadStrategy(string saveKey) : base(saveKey) {}
    }

    public class MetaSaveLoadStrategy : SaveLoadStrategy
    {
        public MetaSaveLoadStrategy(string saveKey) : base(saveKey) {}
    }
}
