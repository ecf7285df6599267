/*
 * Save hooks for loading with a follow-up step, saving with a preparation step, and setting
 * defaults.
 */
namespace LanroTra.Systems.Save
{
    public interface ISavable
    {
        public void PostLoad();

        public void Load();

        public void PreSave();

        public void Save();

        public void SetDefaults();
    }
}
