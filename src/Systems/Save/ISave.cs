/*
 * A contract of two parameterless calls, Load and Save, that return nothing.
 */
namespace LanroTra.Systems.Save
{
    public interface ISave
    {
        void Load();

        void Save();
    }
}
