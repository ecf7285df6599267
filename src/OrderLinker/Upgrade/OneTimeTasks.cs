using LanroTra.Systems;

namespace LanroTra.OrderLinker.Upgrade
{
    public enum TaskGroup
    {
        Upgrade
    }

    public enum TaskType
    {
        Upgrade
    }

    /// <summary>
    /// One-time tasks checked after an upgrade. The game defines none, so there is nothing to mark.
    /// </summary>
    public class OneTimeTasks : BaseSystem<OneTimeTasks>
    {
        public void CheckOneTimeTaskSuccess(TaskGroup taskGroup, TaskType taskType, string taskParam)
        {
        }
    }
}
