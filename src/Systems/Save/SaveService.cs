namespace LanroTra.Systems.Save
{
    /// <summary>
    /// Puts a registered data set into the save, so SaveSystem's writes persist it. Keys already
    /// saved keep their value.
    /// </summary>
    public class SaveService
    {
        public void RegisterSignalForAutoSave<T>(SaveableData<T> data)
        {
            SaveSystem.Instance.SetDefault(data.Name, data.Values);
        }
    }
}
